#!/usr/bin/env bash
# Starts the program: the portal stand-in (stubs/PortalServer) on localhost:8733 with its data in
# bin/PortalData, then the program (bin/App.exe), whose App.exe.config points at it, on the user's
# display (under xvfb-run where there is none). Arguments go to the program: none for the main
# window, "update" for the self-update, -AccountId=<id> -UserId=<id> for the scheduled run.
# The portal stand-in stops when the program ends.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
[ -f bin/App.exe ] && [ -f bin/PortalServer.exe ] || dotnet build Backend.sln -nologo -v q
# The native stand-ins of stubs/native (user32 of the main window, kernel32 of the product host).
[ -f bin/libgalvotor_user32.so ] || gcc -shared -fPIC -o bin/libgalvotor_user32.so stubs/native/user32.c
[ -f bin/libgalvotor_kernel32.so ] || gcc -shared -fPIC -o bin/libgalvotor_kernel32.so stubs/native/kernel32.c

port=8733
listening() { (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null; }
portal=""
if ! listening; then
    mono bin/PortalServer.exe "$port" bin/PortalData &
    portal=$!
    trap 'kill "$portal" 2>/dev/null || true' EXIT
    for _ in $(seq 1 120); do listening && break; sleep 0.5; done
    listening || { echo "The portal stand-in did not start on port $port." >&2; exit 1; }
fi

run=""; [ -n "${DISPLAY:-}" ] || run="xvfb-run -a"
$run mono bin/App.exe "$@"
