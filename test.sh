#!/usr/bin/env bash
# Builds everything (Release), builds the win32 shims, runs the tests under Mono inside Xvfb.
# The last line is "N passed, N failed"; the exit code is non-zero on a failure or when no test ran.
set -uo pipefail
cd "$(dirname "$0")"
CFG=Release
OUT=tests/CCDash.Tests/bin/$CFG/net48
dotnet build CCDash.sln -c "$CFG" -nologo -v q || { echo "build failed"; echo "0 passed, 1 failed"; exit 1; }
SHIMS=$(pwd)/stubs/win32/bin
mkdir -p "$SHIMS"
gcc -shared -fPIC -O2 -Wall -o "$SHIMS/libkernel32.so" stubs/win32/kernel32.c &&
gcc -shared -fPIC -O2 -Wall -o "$SHIMS/libadvapi32.so" stubs/win32/advapi32.c || { echo "shim build failed"; echo "0 passed, 1 failed"; exit 1; }
export LD_LIBRARY_PATH="$SHIMS${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export PROGRAMDATA=$(mktemp -d)
XML=$(mktemp)
xvfb-run -a -s "-screen 0 1280x1024x24" \
  timeout -k 10 900 mono "$OUT/xunit-runner/xunit.console.exe" "$OUT/CCDash.Tests.dll" -nologo -noshadow -parallel none -xml "$XML"
rc=$?
[ "$rc" -eq 124 ] && echo "test run timed out"
sum() { grep -o '<assembly [^>]*>' "$XML" | grep -o " $1=\"[0-9]*\"" | grep -o '[0-9]*' | awk '{s+=$1} END {print s+0}'; }
passed=$(sum passed); failed=$(( $(sum failed) + $(sum errors) )); total=$(sum total)
rm -rf "$XML" "$PROGRAMDATA"
echo "$passed passed, $failed failed"
if [ "$rc" -ne 0 ] || [ "$failed" -ne 0 ] || [ "$total" -eq 0 ]; then exit 1; fi
