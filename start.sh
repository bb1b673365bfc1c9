#!/usr/bin/env bash
# Builds the launcher and the stand-in (stubs/), lays out run/ with a server folder, a client
# folder and a client folder without its program, and starts the launcher there.
set -e
cd "$(dirname "$0")"
dotnet build АРМ_Мастер.csproj -o bin/app
dotnet build stubs/StandIn/StandIn.csproj -o bin/stub
rm -rf run && mkdir -p run/server run/client run/empty
cp bin/app/АРМ_Мастер.exe run/
cp bin/stub/StandIn.exe "run/server/Сервер системы Мастер.exe"
cp bin/stub/StandIn.exe "run/client/APM MACTEP.exe"
touch run/client/noserverhere.txt run/empty/noserverhere.txt
cd run && MONO_IOMAP=all mono АРМ_Мастер.exe
sleep 2
