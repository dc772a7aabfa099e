#!/usr/bin/env bash
# Starts the program on the virtual serial line /dev/ttyUSB9 with the device stand-in playing
# points 1 (12.34 Ω) and 2 (150.5 Ω, above its 100 Ω threshold) and the 4G module.
set -eu
root=$(cd "$(dirname "$0")/.." && pwd)
dotnet build -v q -nologo "$root/src/FENDARIA.csproj"
dotnet build -v q -nologo "$root/stubs/DeviceStandIn/DeviceStandIn.csproj"
mkdir -p "$root/stubs/bin"
gcc -shared -fPIC -o "$root/stubs/bin/ptyioctl.so" "$root/stubs/ptyioctl.c" -ldl
bash "$root/stubs/line.sh" /dev/ttyUSB9 1:12.34:0:100 2:150.5:0:100 --dst localhost,9000,30 --user user,password &
line=$!
trap 'kill $line 2>/dev/null' EXIT
sleep 2
cd "$root/src/bin/Debug/net48"
run=(env MONO_IOMAP=all LD_PRELOAD="$root/stubs/bin/ptyioctl.so" FONTCONFIG_FILE="$root/fonts.conf" mono FENDARIA.exe)
if [ -n "${DISPLAY:-}" ]; then "${run[@]}"; else xvfb-run -a -s "-screen 0 1280x860x24" "${run[@]}"; fi
