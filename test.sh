#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono; closes with "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Backend.sln -nologo -v q || exit 1
# The native stand-ins of stubs/native (Windows API calls on the program's normal path).
gcc -shared -fPIC -o bin/libgalvotor_kernel32.so stubs/native/kernel32.c || exit 1
gcc -shared -fPIC -o bin/libfendevio_os.so stubs/native/fendevio_os.c || exit 1
gcc -shared -fPIC -o bin/libgalvotor_user32.so stubs/native/user32.c || exit 1
cp bin/libfendevio_os.so bin/libgalvotor_kernel32.so bin/libgalvotor_user32.so bin/tests/
# The tests use the program's folders (GalvotorFolders): keep them in a fresh place.
export XDG_DATA_HOME=$(mktemp -d)
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=$(mktemp)
xvfb-run -a mono "$runner" bin/tests/galvotor.Tests.dll -noshadow -noappdomain -parallel none "$@" 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
line=$(grep -E '^=== TEST EXECUTION SUMMARY ===' -A 5 "$out" | grep -E 'Total: ' | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
rm -f "$out"
if [ -z "$line" ]; then echo "0 passed, 1 failed"; exit 1; fi
echo "$((total - failed - skipped)) passed, $failed failed, $skipped skipped"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
