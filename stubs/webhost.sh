#!/usr/bin/env bash
# Stand-in for the Unix web host that the installer uploads to, on this machine: an FTP server
# (pyftpdlib) rooted at /srv/webhost, http://localhost serving /srv/webhost/htdocs, https://localhost
# serving /srv/webhost/httpsdocs (stunnel with a local CA), and a MariaDB database server.
# Installs with apt-get what it lacks and starts what is not up; a second run leaves up what is up.
set -eu
root=/srv/webhost
state=/var/lib/webhost

packages="mariadb-server php-cli php-mysql python3-pyftpdlib stunnel4 openssl ca-certificates"
dpkg -s $packages >/dev/null 2>&1 || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null; }

mkdir -p "$root/htdocs" "$root/httpsdocs" "$state"
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

# A certificate for localhost, signed by a CA of this host's own that the machine (and Mono) trusts.
if [ ! -f "$state/localhost.crt" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=Local web host CA" \
    -keyout "$state/ca.key" -out "$state/ca.crt" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=localhost" -keyout "$state/localhost.key" -out "$state/localhost.csr" 2>/dev/null
  printf 'subjectAltName=DNS:localhost,IP:127.0.0.1\nextendedKeyUsage=serverAuth\n' > "$state/san.ext"
  openssl x509 -req -days 825 -in "$state/localhost.csr" -CA "$state/ca.crt" -CAkey "$state/ca.key" \
    -CAcreateserial -extfile "$state/san.ext" -out "$state/localhost.crt" 2>/dev/null
  cp "$state/ca.crt" /usr/local/share/ca-certificates/webhost-ca.crt
  update-ca-certificates >/dev/null 2>&1
fi

if ! up 3306; then
  service mariadb start >/dev/null
fi
mysql -e "CREATE USER IF NOT EXISTS 'shop'@'localhost' IDENTIFIED BY 'secret';
          GRANT ALL PRIVILEGES ON *.* TO 'shop'@'localhost';"

if ! up 21; then
  setsid /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 21 -w -d "$root" -u ftpuser -P ftppass \
    > "$state/ftp.log" 2>&1 < /dev/null &
fi
if ! up 80; then
  setsid php -S 127.0.0.1:80 -t "$root/htdocs" > "$state/http.log" 2>&1 < /dev/null &
fi
if ! up 443; then
  setsid php -S 127.0.0.1:8443 -t "$root/httpsdocs" > "$state/https.log" 2>&1 < /dev/null &
  printf 'pid = %s\n[https]\naccept = 127.0.0.1:443\nconnect = 127.0.0.1:8443\ncert = %s\nkey = %s\n' \
    "$state/stunnel.pid" "$state/localhost.crt" "$state/localhost.key" > "$state/stunnel.conf"
  stunnel4 "$state/stunnel.conf"
fi
for port in 21 80 443 3306; do
  for i in $(seq 50); do up $port && break; sleep 0.2; done
  up $port || { echo "webhost: nothing answers on port $port" >&2; exit 1; }
done

cat <<EOF
Local web host is up. Type into the installer:
  FTP Server: 127.0.0.1    FTP Username: ftpuser    FTP Password: ftppass
  Web Site Address: http://localhost
  Database Name: ecommerce_shopping_cart_software    Database Username: shop
  Database Password: secret    Database Server: localhost
The site's files land in $root/htdocs and $root/httpsdocs.
EOF
