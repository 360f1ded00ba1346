#!/bin/bash
# Stands in for the ward printer: starts CUPS (package cups) with a default queue "emr-print"
# that prints each job to the file /tmp/emr-print/out.ps.
set -e
out=/tmp/emr-print/out.ps
mkdir -p /tmp/emr-print
chmod 777 /tmp/emr-print
conf=/etc/cups/cups-files.conf
if ! grep -q '^FileDevice Yes' "$conf"; then
    echo 'FileDevice Yes' >> "$conf"
    pkill -x cupsd && sleep 1 || true
fi
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 30); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpadmin -p emr-print -E -v "file://$out" -m drv:///sample.drv/generic.ppd 2>/dev/null
lpadmin -d emr-print
