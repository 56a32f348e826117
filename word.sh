#!/usr/bin/env bash
# Starts the Word host stand-in (stubs/WordHost, installed as TCC/WINWORD.exe) with the add-ins registered for Word (the
# Word add-in, 009) from the install folder: runs the install step and the translation server stand-in first.
# Usage: ./word.sh [document]  (a document in the Word stand-in's format or plain text; a new blank one without).
# Install folder: $TALNOLIA_INSTALL, default <repo>/install.
set -euo pipefail
args=()
for arg in "$@"; do
	if [ -e "$arg" ]; then arg="$(realpath "$arg")"; fi
	args+=("$arg")
done
exec "$(dirname "$0")/start.sh" TCC WINWORD.exe "${args[@]+"${args[@]}"}"
