#!/usr/bin/env bash
# Starts the wizard (016 TCCWizard) as installed: runs the install step and the translation server stand-in first.
# The wizard starts TCC, TSE, TCCCB, TCCDP and the add-in help by bare name, so it runs from the install's TCC folder.
set -euo pipefail
exec "$(dirname "$0")/start.sh" TCC Talnolia.TransClient.TCCWizard.exe "$@"
