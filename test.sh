#!/usr/bin/env bash
# Installs what is missing, starts the local web host, builds and runs every test on an Xvfb display.
set -eu
cd "$(dirname "$0")"
packages="mono-devel libmono-system-windows-forms4.0-cil xvfb xauth"
dpkg -s $packages >/dev/null 2>&1 || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null; }
stubs/webhost.sh
# MONO_IOMAP lets the installer's backslash paths open files under Mono.
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1024x768x24" dotnet test EcommerceShoppingCartSoftware.slnx
