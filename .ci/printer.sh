#!/bin/sh
# Virtual printer for Mono's printing: CUPS with a cups-pdf queue "PDF" as the default printer
# (jobs from root land as PDFs in /root/PDF). Quiet and idempotent.
lpstat -r 2>/dev/null | grep -q "is running" || /usr/sbin/cupsd
i=0
until lpstat -r 2>/dev/null | grep -q "is running" || [ $i -ge 50 ]; do sleep 0.1; i=$((i+1)); done
lpstat -p 2>/dev/null | grep -q "^printer " && exit 0
lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd >/dev/null 2>&1
lpadmin -d PDF >/dev/null 2>&1
