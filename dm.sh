#!/usr/bin/env bash
# Starts the Dictionary Manager (001) as installed: runs the install step, the translation server stand-in (which
# serves the dictionary compilation) and the printer set-up (print previews) first. It runs from the install's DM
# folder, as TCC and the wizard start it.
set -euo pipefail
repo="$(cd "$(dirname "$0")" && pwd)"
install="${TALNOLIA_INSTALL:-$repo/install}"
"$repo/install.sh"
"$repo/server.sh"
"$repo/printer.sh"
cd "$install/DM"
MONO_IOMAP=all exec mono DictionaryManager.exe "$@"
