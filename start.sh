#!/usr/bin/env bash
# Starts the program as its users run it: makes sure MariaDB runs and the database is there,
# builds when needed, then runs the program under mono from the folder holding Parameters.JSON.
set -euo pipefail
root="$(cd "$(dirname "$0")" && pwd)"
bin="$root/002_EPDBGalbelorPartDataBase/bin/Debug/net48"
bash "$root/002_EPDBGalbelorPartDataBase/sql/setup.sh"
[ -f "$bin/EPDB_GalbelorPartDataBase.exe" ] || dotnet build "$root/EPDB.slnx" -nologo -v q
export MONO_IOMAP=all
source "$root/stubs/env.sh" "$bin"
cd "$bin"
exec mono EPDB_GalbelorPartDataBase.exe
