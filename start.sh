#!/bin/bash
# Starts PrinterGuard as a user would: builds it, starts CUPS and the vendor stand-in (services.sh),
# copies the data files that are missing into the data folder (${XDG_DATA_HOME:-~/.local/share}/Printer Guard;
# files already there hold the user's state and are kept), then runs mono PrinterGuard.exe with the
# arguments given, e.g. ./start.sh -startminimized. Mono runs under a copy of its launcher named PrinterGuard,
# so that the process is named PrinterGuard as on Windows, the name the single-instance check looks for.
set -e
cd "$(dirname "$0")"
dotnet build src -c Release --nologo -v q
. ./services.sh

data="${XDG_DATA_HOME:-$HOME/.local/share}/Printer Guard"
mkdir -p "$data"
for file in src/data/*; do
    [ -e "$data/$(basename "$file")" ] || cp "$file" "$data/"
done

cd src/bin/Release/net48
cp -u "$(readlink -f "$(command -v mono)")" PrinterGuard
exec ./PrinterGuard PrinterGuard.exe "$@"
