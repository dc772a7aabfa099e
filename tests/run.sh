#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, then runs every test under Mono and Xvfb with
# the serial-line library preloaded. Ends with xunit's summary and a line "N passed, N failed".
set -eu
root=$(cd "$(dirname "$0")/.." && pwd)
dotnet build -v q -nologo "$root/tests/Tests.csproj"
mkdir -p "$root/stubs/bin"
gcc -shared -fPIC -o "$root/stubs/bin/ptyioctl.so" "$root/stubs/ptyioctl.c" -ldl
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
cd "$root/tests/bin/Debug/net48"
set +e
XDG_DATA_HOME="$root/tests/bin/data" MONO_IOMAP=all LD_PRELOAD="$root/stubs/bin/ptyioctl.so" FONTCONFIG_FILE="$root/fonts.conf" \
  xvfb-run -a -s "-screen 0 1280x900x24" \
  mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Tests.dll -noshadow -parallel none "$@" \
  2>&1 | tee /tmp/fendaria-tests.log
status=${PIPESTATUS[0]}
summary=$(grep -E '^=== TEST EXECUTION SUMMARY|Total: [0-9]+' /tmp/fendaria-tests.log | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary"); failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
[[ $total =~ ^[0-9]+$ ]] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - errors)) passed, $((failed + errors)) failed"
exit $status
