#!/usr/bin/env bash
# Starts the program from the client folder: builds it and makes the database when missing, starts the
# printer service when no printer exists, and runs under Xvfb where there is no display.
set -e
cd "$(dirname "$0")"
[ -f Bralatia.Elririo.ElririoClient/bin/Debug/Bralatia.Elririo.ElririoClient.exe ] || dotnet build Elririo.sln
bash .ci/printer.sh
cd Bralatia.Elririo.ElririoClient
[ -f Data/Elririo.mdb ] || sqlite3 Data/Elririo.mdb < Data/Elririo.sql
mkdir -p Data/Backup
if [ -n "${DISPLAY:-}" ]; then exec mono bin/Debug/Bralatia.Elririo.ElririoClient.exe
else exec xvfb-run -a -s "-screen 0 1280x1024x24" mono bin/Debug/Bralatia.Elririo.ElririoClient.exe; fi
