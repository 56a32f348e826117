#!/usr/bin/env bash
# Starts the Talnolia Control Centre (012, Talnolia.TransClient.TCC.exe) from the install folder: runs the install step
# and the translation server stand-in first. The argument "Silent" (as the add-ins start it) opens it hidden in the tray.
# Install folder: $TALNOLIA_INSTALL, default <repo>/install.
set -euo pipefail
exec "$(dirname "$0")/start.sh" TCC Talnolia.TransClient.TCC.exe "$@"
