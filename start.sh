#!/bin/bash
# Starts KendoDateSample at http://127.0.0.1:8080/ with its database; "./start.sh stop" stops it.
set -e
cd "$(dirname "$0")"
if [ "$1" = stop ]; then
  nginx -p "$PWD/src" -c "$PWD/nginx.conf" -e /tmp/kendodatesample-nginx.log -s stop || true
  pkill -f "fastcgi-mono-server4.exe /applications=/:$PWD/src" || true
  mariadb-admin shutdown || true
  exit
fi
dotnet build src
(cd src && npm ci)
./db.sh
(cd src && exec fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:9000 >/tmp/kendodatesample.log 2>&1 &)
nginx -p "$PWD/src" -c "$PWD/nginx.conf" -e /tmp/kendodatesample-nginx.log
echo "KendoDateSample: http://127.0.0.1:8080/"
