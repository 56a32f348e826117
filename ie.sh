#!/usr/bin/env bash
# Starts the Internet Explorer stand-in (stubs/IEHost, installed as TCC/IEXPLORE.exe) with the Talnolia toolbar (005)
# on a page: ./ie.sh <HTML file or URL>. Runs the install step (which registers the toolbar for the browser) and the
# translation server stand-in first. Install folder: $TALNOLIA_INSTALL, default <repo>/install.
set -euo pipefail
page="${1:-}"
if [ -n "$page" ] && [ -e "$page" ]; then
	page="$(cd "$(dirname "$page")" && pwd)/$(basename "$page")"
fi
exec "$(dirname "$0")/start.sh" TCC IEXPLORE.exe ${page:+"$page"}
