#!/usr/bin/env bash
# The install step, run first by every start command and by test.sh (it can be run again at any time):
# builds the solution, then lays out the install folder (programs, encrypted Config.xml and Languages.dat,
# 003's data files, the ALI models) and sets the registry values the code reads (Mono keeps HKLM in
# /etc/mono/registry, so run it as root). Install folder: $TALNOLIA_INSTALL, default <repo>/install.
set -euo pipefail
repo="$(cd "$(dirname "$0")" && pwd)"
install="${TALNOLIA_INSTALL:-$repo/install}"
export DOTNET_NOLOGO=1 DOTNET_CLI_TELEMETRY_OPTOUT=1
dotnet build "$repo/TalnoliaTransClient.slnx" -nologo -v q -clp:ErrorsOnly
mono "$repo/tools/Talnolia.Install/bin/Debug/Talnolia.Install.exe" "$repo" "$install"
