#!/usr/bin/env bash
# Installs what the build, tests and start need, then starts the Firebird and FTP servers.
# Safe to run twice: what is installed, created or running already is left as it is.
set -euo pipefail
cd "$(dirname "$0")"

packages="mono-devel libmono-system-windows-forms4.0-cil libgdiplus xvfb xauth firebird3.0-server python3-pyftpdlib"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi

listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

# Firebird on port 3050, with the SYSDBA password that the program's connection string fixes.
database=/var/lib/firebird/3.0/data/POS.FDB
if ! listening 3050; then
    echo "alter user SYSDBA password 'masterkey'; commit;" |
        runuser -u firebird -- isql-fb -q -user SYSDBA /var/lib/firebird/3.0/system/security3.fdb
    runuser -u firebird -- /usr/sbin/fbguard -daemon
    for _ in $(seq 30); do listening 3050 && break; sleep 1; done
fi
if [ ! -f "$database" ]; then
    { echo "create database 'localhost:$database' user 'SYSDBA' password 'masterkey';"
      cat src/InterfaceFile/Database/POS_CLOSEINFO.sql; } | isql-fb -q
fi

# The FTP server on port 21, with the user and password of App.config; uploads land in /srv/interface-ftp.
mkdir -p /srv/interface-ftp
if ! listening 21; then
    setsid /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 21 -u interface -P interface -w \
        -d /srv/interface-ftp >/var/log/interface-ftp.log 2>&1 < /dev/null &
    for _ in $(seq 30); do listening 21 && break; sleep 1; done
fi
