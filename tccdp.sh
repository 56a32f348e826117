#!/usr/bin/env bash
# Starts TCCDP (015, Talnolia.TransClient.TCCDP.exe) from the install folder: runs the install step and the
# translation server stand-in first. Argument 1 compiles the current user's dictionary on the server and follows its
# status, 2 downloads it (as TCC's dictionary dialog starts it). Install folder: $TALNOLIA_INSTALL, default <repo>/install.
set -euo pipefail
repo="$(cd "$(dirname "$0")" && pwd)"
install="${TALNOLIA_INSTALL:-$repo/install}"
"$repo/install.sh"
"$repo/server.sh"
cd "$install/TCC"
MONO_IOMAP=all exec mono Talnolia.TransClient.TCCDP.exe "$@"
