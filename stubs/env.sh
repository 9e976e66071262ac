# Stand-ins for the outside programs and network drives: the part of the start they need.
# Source it (bash) with the working folder - the folder the program or the tests run in, which holds
# Parameters.JSON - as argument:   . stubs/env.sh 002_EPDBGalbelorPartDataBase/bin/Debug/net48
# It puts stubs/programs first on PATH (cmd.exe, xdg-open), sets EPDB_STUB_LOG (the log of what the
# stand-ins were asked to run or open), sets MONO_IOMAP=all and lays out in the working folder:
#   stubs -> this folder      the Parameters.JSON Applications paths are relative to the working folder
#   temp/                     Applications TempPath "temp/" (the .tcl and .bat scripts)
#   L: -> stubs/drives/L      drive L: (templates, footprints, datasheets, images), read only
#   V:/EnCours, V:/Archives   drive V: (PCB project folders), written by the jobs, so kept here
#   'L:\PCB_lib\...'          one link per file of stubs/drives/L, named as the code writes it
#   'L:\', 'V:\'              the drive roots as the code writes them (default folders of file dialogs)
# Mono 6.8 keeps only the managed half of MONO_IOMAP: '\' separates folders in Path (GetParent, and
# paths from the root), but a relative path written with backslashes is one file name for
# File/Directory.Exists (hence the 'L:\...' links) and folders for FileStream and File.Copy (hence L:).
EPDB_STUBS="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
EPDB_STUB_DIR="$(mkdir -p "${1:?usage: . stubs/env.sh <working folder>}" && cd "$1" && pwd)"
export PATH="$EPDB_STUBS/programs:$PATH"
export EPDB_STUB_LOG="$EPDB_STUB_DIR/stubs.log"
export MONO_IOMAP=all

mkdir -p "$EPDB_STUB_DIR/temp" "$EPDB_STUB_DIR/V:/EnCours" "$EPDB_STUB_DIR/V:/Archives"
[ "$EPDB_STUB_DIR/stubs" -ef "$EPDB_STUBS" ] || ln -sfn "$EPDB_STUBS" "$EPDB_STUB_DIR/stubs"
ln -sfn "$EPDB_STUBS/drives/L" "$EPDB_STUB_DIR/L:"
ln -sfn "$EPDB_STUBS/drives/L" "$EPDB_STUB_DIR/L:\\"
ln -sfn "V:" "$EPDB_STUB_DIR/V:\\"
while IFS= read -r l_file; do
    ln -sfn "$EPDB_STUBS/drives/L/$l_file" "$EPDB_STUB_DIR/L:\\${l_file//\//\\}"
done < <(cd "$EPDB_STUBS/drives/L" && find . -type f | sed 's|^\./||')
unset l_file
