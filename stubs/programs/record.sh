# Shared part of the outside-program stand-ins in this folder (sourced by them, not run on its own).
# record NAME ARGS...: appends one line "<time> NAME <arg> <arg>..." to the log file named by
# $EPDB_STUB_LOG (set by stubs/env.sh), or ./stubs.log in the working folder, and echoes it on stderr.
record() {
    l_name="$1"; shift
    l_line="$(date '+%Y-%m-%d %H:%M:%S') $l_name"
    for l_arg in "$@"; do l_line="$l_line <$l_arg>"; done
    printf '%s\n' "$l_line" >> "${EPDB_STUB_LOG:-stubs.log}"
    printf '[stand-in] %s\n' "$l_line" >&2
}

# record_file NAME FILE: appends each line of FILE (a script the program was handed) as "NAME| <line>".
record_file() {
    [ -f "$2" ] || return 0
    tr -d '\r' < "$2" | while IFS= read -r l_text; do
        printf '%s| %s\n' "$1" "$l_text" >> "${EPDB_STUB_LOG:-stubs.log}"
    done
}
