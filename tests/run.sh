#!/usr/bin/env bash
# Installs what the tests need, builds the library and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")/.."

need=""
for p in mono-complete libnini-cil-dev xvfb; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi

if [ -z "${DISPLAY:-}" ]; then
    Xvfb :99 >/dev/null 2>&1 &
    trap 'kill $!' EXIT
    export DISPLAY=:99
    sleep 1
fi
export MONO_IOMAP=all

dotnet test tests/OBDAFEN.SerialPort.Tests.csproj
