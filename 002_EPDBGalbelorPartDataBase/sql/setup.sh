#!/usr/bin/env bash
# MariaDB for the program (run as root by .ci/run and start.sh): installs epdb.cnf, starts the server, creates DVPELEC from schema.sql + seed.sql if absent.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
conf=/etc/mysql/mariadb.conf.d/epdb.cnf
if ! cmp -s "$here/epdb.cnf" "$conf"; then
  cp "$here/epdb.cnf" "$conf"
  service mariadb restart >/dev/null
fi
service mariadb status >/dev/null 2>&1 || service mariadb start >/dev/null
if ! mysql -e 'USE DVPELEC' 2>/dev/null; then
  mysql < "$here/schema.sql"
  mysql < "$here/seed.sql"
fi
