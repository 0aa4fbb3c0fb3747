#!/bin/sh
# Builds Alvelio if needed and starts it with mono (Xvfb when there is no DISPLAY; CUPS with the PDF printer).
# Arguments go to the program, for example: ./start.sh -i form.tp4 -d data.csv -r 1-3 -b on -s off -n 2
cd "$(dirname "$0")" || exit 1
. scripts/env.sh
[ -f bin/Debug/Alvelio.exe ] || dotnet build Alvelio.csproj -nologo -v q -clp:NoSummary || exit 1
exec mono bin/Debug/Alvelio.exe "$@"
