#!/usr/bin/env bash
# Installs what is missing, builds the example, makes a looped-back stand-in serial device
# and starts the example on it. Needs a display in DISPLAY.
set -euo pipefail
cd "$(dirname "$0")/.."

missing=$(for p in mono-complete libnini-cil-dev; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
dotnet build example/Example.csproj

port=${PORT_NUMBER:-80}
device=$(bash stubs/serial-device.sh "$port")
trap 'kill $device' EXIT
MONO_IOMAP=all LD_PRELOAD="$PWD/stubs/bin/libptyioctl.so" mono example/bin/Debug/net48/Example.exe "/dev/ttyUSB$port"
