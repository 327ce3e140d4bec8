#!/usr/bin/env bash
# Builds the game and runs its tests: /Application is the repo's Application/, /Documents a fresh
# empty folder.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
docs=$(mktemp -d)
ln -sfn "$root/Application" /Application
ln -sfn "$docs" /Documents
dotnet test "$root/tests/Sweeper.Tests" "$@"
