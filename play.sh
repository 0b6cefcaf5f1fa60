#!/usr/bin/env bash
# Starts the game: the server stand-in on a free loopback port, then host/ pointed at it; the server
# stops when the game ends. Settings: GAME_DATA (the player's data folder), FB_PROFILE (the Facebook
# stand-in's profile), SERVER_DATA (the server stand-in's JSON file).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -v q -nologo Game.sln >&2
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
mkdir -p data
SERVER_PORT=$port SERVER_DATA=${SERVER_DATA:-$PWD/data/server-data.json} dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >&2 &
server=$!
trap 'kill $server' EXIT
for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done
WWW_SERVER=http://127.0.0.1:$port GAME_DATA=${GAME_DATA:-$PWD/data/player} dotnet host/bin/Debug/net10.0/Host.dll
