#!/usr/bin/env bash
# Starts the e-mail translation editor (017 TSE) as installed: runs the install step and the translation server stand-in first.
# It runs from the install's TCC folder, as the wizard and TCC start it.
set -euo pipefail
repo="$(cd "$(dirname "$0")" && pwd)"
install="${TALNOLIA_INSTALL:-$repo/install}"
"$repo/install.sh"
"$repo/server.sh"
cd "$install/TCC"
MONO_IOMAP=all exec mono Talnolia.TransClient.TSE.exe "$@"
