#!/bin/bash
# Builds PrinterGuard and runs all its tests: starts CUPS and the vendor stand-in (services.sh)
# and, when there is no display, Xvfb with a window manager (openbox: minimizing needs one).
set -e
cd "$(dirname "$0")"
dotnet build tests/PrinterGuard.Tests --nologo -v q
. ./services.sh

if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a -s "-screen 0 1024x768x24" sh -c "openbox & sleep 1; dotnet test tests/PrinterGuard.Tests --no-build"
fi
dotnet test tests/PrinterGuard.Tests --no-build
