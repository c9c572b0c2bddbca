#!/bin/sh
# Stand-in printer, not part of the program: Mono's System.Drawing.Printing needs a CUPS printer
# for print, print preview and page setup. This starts Debian's cupsd with a default PDF queue
# (cups-pdf); printed pages land as PDF files under ~/PDF.
set -e
pgrep -x cupsd >/dev/null || cupsd
i=0
until lpstat -r >/dev/null 2>&1; do
    i=$((i + 1))
    [ "$i" -lt 50 ] || { echo "cupsd did not start" >&2; exit 1; }
    sleep 0.2
done
lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E
lpadmin -d PDF
