#!/usr/bin/env bash
# Starts the Outlook host stand-in (stubs/OutlookHost, OUTLOOK.exe) as installed, with the Outlook add-in (008) it loads
# as Outlook does: runs the install step and the translation server stand-in first. It runs from the install's TCC
# folder, as the wizard starts it. Optional argument: the user's e-mail address (default: the current Talnolia user).
set -euo pipefail
exec "$(dirname "$0")/start.sh" TCC OUTLOOK.exe "$@"
