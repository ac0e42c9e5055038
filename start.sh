#!/bin/bash
# Builds the site and the trading server stand-in, then serves http://127.0.0.1:8080/Login.aspx
# until stopped (Ctrl-C stops all three).
set -e
cd "$(dirname "$0")"
dotnet build src
dotnet build stubs/TradingServer
trap 'trap - INT TERM EXIT; kill 0' INT TERM EXIT
dotnet stubs/TradingServer/bin/Debug/net10.0/TradingServer.dll &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD/" -c nginx.conf &
wait -n
