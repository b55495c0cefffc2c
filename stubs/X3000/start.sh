#!/usr/bin/env bash
# Startet das Programm mit dem Beispiel-Export (Stand-in für X3000, siehe README) im Arbeitsordner run/.
# Die Dateien liegen dort unter den Namen, die das Programm öffnet: unter Mono auf Linux ist der
# Gerätepfad \Application\MobileInventur\ Teil des Dateinamens. Eine vorhandene MobileInventur.txt
# und die Datenbank bleiben, wie sie sind.
set -e
cd "$(dirname "$0")/../.."
dotnet build src/MobileInventurTastaturScanner.csproj -c Release -nologo -v q
mkdir -p run
for f in stubs/X3000/MobileInventur*.txt; do
    cp "$f" "run/\\Application\\MobileInventur\\$(basename "$f")"
done
cd run
exec mono ../src/bin/Release/net48/MobileInventurTastaturScanner.exe
