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
# The approval server's section of UAService.config, in the common application data folder
# (Mono: /usr/share/TORDALIO): its persistence store is the SQL Server stand-in on this machine
# (stubs/SqlServerStandIn, port UNIDES_SQL_PORT, default 14330), its workflows lie in ROOT/WF.
# Other sections of the file are kept. The capture mail templates (*.vlg) lie in ROOT/DATA/Vorlagen.
cfg=/usr/share/TORDALIO/UAService.config
mkdir -p "$(dirname "$cfg")" "$root/WF/Templates" "$root/DATA/Vorlagen"
{ [ -f "$cfg" ] && awk '/^\[/{skip=($0=="[WCFApproveServer]")} !skip' "$cfg"
  printf '[WCFApproveServer]\nHostInstance=Initial Catalog=Persistence;127.0.0.1,%s\nUserPasswd=sa;sa\nWorkflow=%s\n' \
    "${UNIDES_SQL_PORT:-14330}" "$root/WF"; } > "$cfg.new" && mv "$cfg.new" "$cfg"
# The hot-folder service's metadata importer (stand-in stubs/MetaDataImport, once built) in
# BIN/Custom, where the service loads its importers through MEF.
mkdir -p "$root/bin/Custom"
imp="$here/../stubs/MetaDataImport/bin/Debug/MetaDataImport.dll"
[ ! -f "$imp" ] || cp "$imp" "$root/bin/Custom/"
chown -R "$osuser" "$root" 2>/dev/null || true
echo "configuration: $windir/Unides.ini (= Bririvan.ini), $root/sn.ini, $cfg [WCFApproveServer], $root/bin/Custom"
