#!/usr/bin/env bash
# Creates the product's databases on this machine: starts MariaDB on loopback if it is not
# running (a server it initialises keeps table names in lower case, lower_case_table_names=1,
# since the code spells some names in other cases), creates the main database (DSN "unides")
# and the document-management database (DSN "uadms"), loads db/schema.sql and db/data.sql into
# the main one and db/schema-dms.sql into the other, and registers both as ODBC system DSNs
# (driver "MariaDB Unicode", over the server's local socket).
# The database login: sn.ini keeps [LOGIN] UID/PWD empty (the code decrypts these keys with a key
# the tree does not hold), so the connect string is "DSN=unides;UID=;PWD=" and the driver logs in
# as the operating-system account over the socket (MariaDB unix_socket authentication). The
# account that runs the programs gets such a login here; root has one already.
#   db/create.sh           create what is missing, keep existing data
#   db/create.sh --reset   drop both databases and create them anew
# Settings (environment): UNIDES_DB (unides), UNIDES_DMS_DB (uadms), UNIDES_OS_USER (the account
# that runs the programs: $SUDO_USER, else the caller), UNIDES_ROOT (/var/lib/unides: the root
# of the data's folders, as for config/install.sh). Runs as root.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
DB=${UNIDES_DB:-unides}; DMS=${UNIDES_DMS_DB:-uadms}
OSUSER=${UNIDES_OS_USER:-${SUDO_USER:-$(id -un)}}
reset=""; [ "${1:-}" = "--reset" ] && reset=1

sql() { mariadb --protocol=socket -uroot "$@"; }

if ! mariadb-admin --protocol=socket -uroot ping >/dev/null 2>&1; then
  datadir=/var/lib/mysql
  if [ ! -d "$datadir/mysql" ]; then
    mkdir -p "$datadir"; chown mysql:mysql "$datadir" 2>/dev/null || true
    mariadb-install-db --user=mysql --datadir="$datadir" --lower-case-table-names=1 >/dev/null
  fi
  mkdir -p /run/mysqld; chown mysql:mysql /run/mysqld 2>/dev/null || true
  nohup mysqld_safe --user=mysql --datadir="$datadir" --bind-address=127.0.0.1 --lower-case-table-names=1 >/dev/null 2>&1 &
  for _ in $(seq 60); do
    mariadb-admin --protocol=socket -uroot ping >/dev/null 2>&1 && break; sleep 1
  done
  mariadb-admin --protocol=socket -uroot ping >/dev/null
fi

for d in "$DB" "$DMS"; do
  [ -n "$reset" ] && sql -e "DROP DATABASE IF EXISTS \`$d\`"
  if [ -z "$(sql -N -e "SHOW DATABASES LIKE '$d'")" ]; then
    sql -e "CREATE DATABASE \`$d\` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci"
    if [ "$d" = "$DB" ]; then
      sql "$d" < "$here/schema.sql"
      # the data's paths under UNIDES_ROOT, as config/install.sh places the [DIR] folders
      sed "s#/var/lib/unides#${UNIDES_ROOT:-/var/lib/unides}#g" "$here/data.sql" | sql "$d"
    else
      sql "$d" < "$here/schema-dms.sql"
    fi
  fi
done
if [ "$OSUSER" != root ]; then
  sql -e "CREATE USER IF NOT EXISTS '$OSUSER'@'localhost' IDENTIFIED VIA unix_socket;
          GRANT ALL ON \`$DB\`.* TO '$OSUSER'@'localhost'; GRANT ALL ON \`$DMS\`.* TO '$OSUSER'@'localhost';"
fi
sock=$(sql -N -e "SELECT @@socket")

# ODBC: the driver (registered by the Debian package; registered here if it is not) and the DSNs.
if ! odbcinst -q -d -n "MariaDB Unicode" >/dev/null 2>&1; then
  lib=$(dpkg -L odbc-mariadb 2>/dev/null | grep '/libmaodbc\.so$' | head -1)
  [ -n "$lib" ] || lib=$(find /usr/lib* -name libmaodbc.so 2>/dev/null | head -1)
  printf '[MariaDB Unicode]\nDriver=%s\nDescription=MariaDB Connector/ODBC(Unicode)\nThreading=0\n' "$lib" \
    | odbcinst -i -d -r >/dev/null
fi
# The code writes '' into DATETIME columns (e.g. a document's LOCK_TIME) as the MySQL of its time took it;
# each connection leaves MariaDB's strict mode for that. OPTION=2 (found rows): an update counts the rows it
# matched, as on SQL Server, so an update that changes nothing still reports its row.
init="SET SESSION sql_mode='NO_ENGINE_SUBSTITUTION'"
for d in "$DB" "$DMS"; do
  odbcinst -u -s -l -n "$d" >/dev/null 2>&1 || true
  printf '[%s]\nDriver=MariaDB Unicode\nSERVER=localhost\nSOCKET=%s\nDATABASE=%s\nOPTION=2\nINITSTMT=%s\n' "$d" "$sock" "$d" "$init" \
    | odbcinst -i -s -l -r >/dev/null
done
echo "databases $DB, $DMS ready; ODBC DSNs $DB, $DMS (login: OS account $OSUSER over $sock)"
