#!/usr/bin/env bash
# The printer the print previews need: Mono prints through CUPS, and without any printer a print document cannot
# even report its page size. Sets up a CUPS-PDF queue "PDF" as the default printer (it writes PDF files instead of
# paper): installs cups and the CUPS-PDF driver when missing, starts cupsd unless it runs, adds the queue unless
# it is there. Run as root, or with sudo. The start commands and test.sh call it.
set -euo pipefail
sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
if ! dpkg -s cups printer-driver-cups-pdf >/dev/null 2>&1; then
	$sudo apt-get update
	DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y --no-install-recommends cups printer-driver-cups-pdf
fi
pgrep -x cupsd >/dev/null || $sudo cupsd
for i in $(seq 50); do
	lpstat -r 2>/dev/null | grep -q "is running" && break
	sleep 0.2
done
if ! lpstat -p PDF >/dev/null 2>&1; then
	$sudo lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E 2>/dev/null
	$sudo lpoptions -d PDF >/dev/null
fi
