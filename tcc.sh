#!/usr/bin/env bash
# Starts the Talnolia Control Centre (012, Talnolia.TransClient.TCC.exe) from the install folder: runs the install step
# and the translation server stand-in first. The argument "Silent" (as the add-ins start it) opens it hidden in the tray.
# Install folder: $TALNOLIA_INSTALL, default <repo>/install.
set -euo pipefail
repo="$(cd "$(dirname "$0")" && pwd)"
install="${TALNOLIA_INSTALL:-$repo/install}"
"$repo/install.sh"
"$repo/server.sh"
cd "$install/TCC"
MONO_IOMAP=all exec mono Talnolia.TransClient.TCC.exe "$@"
