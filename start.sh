#!/usr/bin/env bash
# Builds, starts the local web host and opens the installer window under Mono.
# Arguments go on to the installer: the optional first one is the target folder.
set -eu
cd "$(dirname "$0")"
packages="mono-devel libmono-system-windows-forms4.0-cil xvfb"
dpkg -s $packages >/dev/null 2>&1 || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null; }
dotnet build -v q -nologo EcommerceShoppingCartSoftware.slnx
stubs/webhost.sh
cd EcommerceShoppingCartSoftwareInstallerUI/bin/Debug/net48
# The Windows profile folders that the Start Menu and desktop shortcuts are written into.
mkdir -p "c:/documents and settings/all users/start menu/programs/Ecommerce Shopping Cart Software" \
         "c:/documents and settings/all users/desktop"
if [ -z "${DISPLAY:-}" ]; then
  export DISPLAY=:97
  Xvfb :97 -screen 0 1024x768x24 >/dev/null 2>&1 &
  sleep 1
  echo "No DISPLAY was set: the window opens on Xvfb $DISPLAY"
fi
MONO_IOMAP=all exec mono EcommerceShoppingCartSoftwareInstallerUI.exe "$@"
