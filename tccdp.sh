#!/usr/bin/env bash
# Starts TCCDP (015, Talnolia.TransClient.TCCDP.exe) from the install folder: runs the install step and the
# translation server stand-in first. Argument 1 compiles the current user's dictionary on the server and follows its
# status, 2 downloads it (as TCC's dictionary dialog starts it). Install folder: $TALNOLIA_INSTALL, default <repo>/install.
set -euo pipefail
exec "$(dirname "$0")/start.sh" TCC Talnolia.TransClient.TCCDP.exe "$@"
