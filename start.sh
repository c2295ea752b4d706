#!/usr/bin/env bash
# Starts the stub server (PDM API and mail/calendar service) on http://127.0.0.1:5080 and the app
# on http://127.0.0.1:5000; Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
dotnet build stubs/PdmServer -v q -nologo
dotnet build src -v q -nologo
dotnet run --no-build --project stubs/PdmServer -- --urls http://127.0.0.1:5080 &
STUB=$!
dotnet run --no-build --project src -- --urls http://127.0.0.1:5000 &
APP=$!
trap 'kill $STUB $APP 2>/dev/null; wait' INT TERM EXIT
echo "Open http://127.0.0.1:5000 (log in as mmuster / Start123!)"
wait
