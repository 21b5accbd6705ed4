#!/usr/bin/env bash
# Places the configuration of this machine where the programs look for it:
#   Unides.ini (and the same file under its second name Bririvan.ini) into the "Windows
#   directory": $WINDIR, else /etc/unides (native/kernel32.c GetWindowsDirectory);
#   sn.ini into [DIR] ROOT ($UNIDES_ROOT, else /var/lib/unides; the [DIR] paths follow it).
# UNIDES_OS_USER (default $SUDO_USER, else the caller) becomes owner of ROOT; UNIDES_DB and
# UNIDES_DMS_DB name the DSNs as for db/create.sh.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
windir=${WINDIR:-/etc/unides}
root=${UNIDES_ROOT:-/var/lib/unides}
osuser=${UNIDES_OS_USER:-${SUDO_USER:-$(id -un)}}
mkdir -p "$windir" "$root"
sed -e "s#/var/lib/unides#$root#g" -e "s#^DSN=unides\$#DSN=${UNIDES_DB:-unides}#" \
    -e "s#^DSNDMS=uadms\$#DSNDMS=${UNIDES_DMS_DB:-uadms}#" "$here/Unides.ini" > "$windir/Unides.ini"
ln -sf Unides.ini "$windir/Bririvan.ini"
cp "$here/sn.ini" "$root/sn.ini"
chown -R "$osuser" "$root" 2>/dev/null || true
echo "configuration: $windir/Unides.ini (= Bririvan.ini), $root/sn.ini"
