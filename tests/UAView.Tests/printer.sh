# Sourced before UAView's tests: a private CUPS daemon with the default printer UAFile, whose device
# is a file (print/druck.pdf beside it), for the viewer's print test; exports CUPS_SERVER.
# Needs the packages cups-daemon, cups-client and cups-filters (PDF printer description).
d=${UAVIEW_CUPS:-/tmp/uaview-cups}
mkdir -p "$d/spool/tmp" "$d/cache" "$d/state" "$d/log" "$d/print"
chmod 777 "$d/print"
printf 'Listen %s/cups.sock\nLogLevel warn\nWebInterface No\n<Location />\n  Order allow,deny\n  Allow all\n</Location>\n<Location /admin>\n  Order allow,deny\n  Allow all\n</Location>\n' "$d" > "$d/cupsd.conf"
printf 'FileDevice Yes\nServerRoot %s\nRequestRoot %s/spool\nCacheDir %s/cache\nStateDir %s/state\nErrorLog %s/log/error_log\nAccessLog %s/log/access_log\nPageLog %s/log/page_log\nTempDir %s/spool/tmp\n' "$d" "$d" "$d" "$d" "$d" "$d" "$d" "$d" > "$d/cups-files.conf"
export CUPS_SERVER="$d/cups.sock"
if ! lpstat -r 2>&1 | grep -q "is running"; then
  /usr/sbin/cupsd -c "$d/cupsd.conf" -s "$d/cups-files.conf"
  for i in $(seq 20); do lpstat -r 2>&1 | grep -q "is running" && break; sleep 0.5; done
fi
lpadmin -p UAFile -v "file://$d/print/druck.pdf" -P /usr/share/ppd/cupsfilters/Generic-PDF_Printer-PDF.ppd -E 2>/dev/null
lpadmin -d UAFile
