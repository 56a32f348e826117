#!/usr/bin/env bash
# What every start command (dm.sh, tcc.sh, tcccb.sh, tccdp.sh, tse.sh, wizard.sh) does: runs the install step and the
# translation server stand-in, then the installed program from its install subfolder, with MONO_IOMAP=all.
# Usage: ./start.sh <install subfolder> <program.exe> [arguments]. Install folder: $TALNOLIA_INSTALL, default <repo>/install.
set -euo pipefail
repo="$(cd "$(dirname "$0")" && pwd)"
install="${TALNOLIA_INSTALL:-$repo/install}"
folder="$1"
program="$2"
shift 2
"$repo/install.sh"
"$repo/server.sh"
cd "$install/$folder"
MONO_IOMAP=all exec mono "$program" "$@"
