#!/usr/bin/env bash
# Stand-in for a serial device: a socat pseudo-terminal linked as /dev/ttyUSB<N>, so that
# Mono's SerialPort.GetPortNames lists it. Also builds stubs/bin/libptyioctl.so (from
# ptyioctl.c), which the process that runs the control loads with LD_PRELOAD so that
# SerialPort.Open accepts the pseudo-terminal.
#
#   bash stubs/serial-device.sh N        looped back: what is sent comes back
#   bash stubs/serial-device.sh N END    a second end linked at the path END, which a test
#                                        reads and writes as the device
#
# socat runs in the background; the script prints its process id, for kill.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)

missing=$(for p in socat gcc; do command -v "$p" >/dev/null || echo "$p"; done)
if [ -n "$missing" ]; then
    apt-get update >&2
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing >&2
fi
mkdir -p "$here/bin"
gcc -shared -fPIC -O2 -o "$here/bin/libptyioctl.so" "$here/ptyioctl.c" -ldl

dev=/dev/ttyUSB$1
end=${2:-}
if [ -n "$end" ]; then other="pty,raw,echo=0,link=$end"; else other="EXEC:cat"; fi
socat "pty,raw,echo=0,link=$dev" "$other" </dev/null >/dev/null 2>&1 &
echo $!
for _ in $(seq 50); do
    [ -e "$dev" ] && { [ -z "$end" ] || [ -e "$end" ]; } && exit 0
    sleep 0.1
done
echo "serial-device: $dev did not appear" >&2
exit 1
