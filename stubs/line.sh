#!/usr/bin/env bash
# STAND-IN serial line: links two pseudo-terminals with socat, the program's side named like a USB
# adapter so that SerialPort lists it, and plays the devices on the other side until stopped.
#   stubs/line.sh <program-side link, e.g. /dev/ttyUSB9> <device spec> ... [--dst h,p,m] [--user u,p]
# Device specs and options are those of DeviceStandIn (stubs/DeviceStandIn/DeviceStandIn.cs); with
# none, the far side is left free for a test to write to.
# The program itself must run with LD_PRELOAD=stubs/bin/ptyioctl.so (built here if missing).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
port=$1; shift
dev="/tmp/$(basename "$port")-devices"
[ -f "$here/bin/ptyioctl.so" ] || { mkdir -p "$here/bin"; gcc -shared -fPIC -o "$here/bin/ptyioctl.so" "$here/ptyioctl.c" -ldl; }
standin="$here/DeviceStandIn/bin/Debug/net48/DeviceStandIn.exe"
[ -f "$standin" ] || dotnet build -v q "$here/DeviceStandIn/DeviceStandIn.csproj" >&2
rm -f "$port" "$dev"
socat "pty,raw,echo=0,link=$port" "pty,raw,echo=0,link=$dev" &
line=$!
trap 'kill $line ${devices:-} 2>/dev/null; rm -f "$port" "$dev"' EXIT
trap 'exit 0' TERM INT
for _ in $(seq 50); do [ -e "$port" ] && [ -e "$dev" ] && break; sleep 0.1; done
[ $# -gt 0 ] || { wait $line; exit; }
mono "$standin" "$dev" "$@" &
devices=$!
wait $devices
