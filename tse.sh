#!/usr/bin/env bash
# Starts the e-mail translation editor (017 TSE) as installed: runs the install step and the translation server stand-in first.
# It runs from the install's TCC folder, as the wizard and TCC start it.
set -euo pipefail
exec "$(dirname "$0")/start.sh" TCC Talnolia.TransClient.TSE.exe "$@"
