#!/usr/bin/env bash
# Installs what the tests need, makes the stand-in serial device, builds the library and
# runs the tests under Mono.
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

started=""
trap 'kill $started 2>/dev/null || true' EXIT
if [ -z "${DISPLAY:-}" ]; then
    Xvfb :99 >/dev/null 2>&1 &
    started="$!"
    export DISPLAY=:99
    sleep 1
fi
export MONO_IOMAP=all

# The stand-in serial device, with a second end that the tests read and write as the device.
device_end=$(mktemp -u /tmp/vmserialport-device.XXXXXX)
started="$started $(bash stubs/serial-device.sh 90 "$device_end")"

dotnet test tests/OBDAFEN.SerialPort.Tests.csproj \
    -e LD_PRELOAD="$PWD/stubs/bin/libptyioctl.so" \
    -e VMSERIALPORT_TEST_PORT=/dev/ttyUSB90 \
    -e VMSERIALPORT_TEST_DEVICE="$device_end"
