#!/usr/bin/env bash
# Builds the client and the stand-in server, starts the stand-in on port 8790 with the sample
# data (the port App.config points at), runs the client, and stops the stand-in when it ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/TradeServer/TradeServer.csproj -v q -nologo
dotnet build src/TradingSysUI.csproj -v q -nologo
mono stubs/TradeServer/bin/Debug/TradeServer.exe 8790 stubs/TradeServer/sample-data.json &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
sleep 1
cd src/bin/Debug
MONO_IOMAP=all mono TradingSysUI.exe
