#!/usr/bin/env bash
# The start: builds, starts the game server's stand-in with the seed records on a loopback port, then
# the menu scene with http_proxy pointed at it. Commands on standard input: tap X Y, type TEXT, wait SECONDS.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build RP3D.slnx -nologo -v q > build.log || { cat build.log; exit 1; }
port=${PORT:-18080}
records=${RECORDS:-stubs/Server/records.txt}
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$port" "$records" > server.log 2>&1 &
server=$!
trap 'kill $server' EXIT
sleep 1
kill -0 $server 2> /dev/null || { cat server.log; exit 1; }
export http_proxy=http://127.0.0.1:$port
export PERSISTENT_DATA_PATH=${PERSISTENT_DATA_PATH:-$PWD/playerprefs}
dotnet example/bin/Debug/net10.0/Example.dll
