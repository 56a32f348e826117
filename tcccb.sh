#!/usr/bin/env bash
# Starts the text translator (013, Talnolia.TransClient.TCCCB.exe) from the install folder: runs the install step
# and the translation server stand-in first. Its main window is for a TCCCB or TCCCBPro user; others see the
# upgrade or purchase window. Install folder: $TALNOLIA_INSTALL, default <repo>/install.
set -euo pipefail
exec "$(dirname "$0")/start.sh" TCC Talnolia.TransClient.TCCCB.exe
