#!/usr/bin/env bash
# Starts the game: /Application is the repo's Application/, /Documents a writable folder
# (Documents/, ignored by git); the game's input is read from standard input.
set -e
root=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$root/Documents"
ln -sfn "$root/Application" /Application
ln -sfn "$root/Documents" /Documents
dotnet build "$root/Sweeper.csproj" -c Release -v q -nologo >&2
exec dotnet "$root/bin/Release/net10.0/Sweeper.dll"
