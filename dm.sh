#!/usr/bin/env bash
# Starts the Dictionary Manager (001) as installed: runs the install step, the translation server stand-in (which
# serves the dictionary compilation) and the printer set-up (print previews) first. It runs from the install's DM
# folder, as TCC and the wizard start it.
set -euo pipefail
"$(dirname "$0")/printer.sh"
exec "$(dirname "$0")/start.sh" DM DictionaryManager.exe "$@"
