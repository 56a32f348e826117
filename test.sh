#!/usr/bin/env bash
# The one test command (README): installs what is missing (Mono, Xvfb and xauth, libgdiplus, x11-utils for the window checks; NuGet packages),
# builds the solution, tests included, and installs the product (install.sh), sets up the printer (printer.sh), then
# runs every test under Xvfb with MONO_IOMAP=all, one test class at a time, in a profile of its own.
set -euo pipefail
cd "$(dirname "$0")"
missing=""
for package in mono-devel xvfb xauth libgdiplus x11-utils; do
	dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
	sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
	$sudo apt-get update
	DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y $missing
fi
export DOTNET_NOLOGO=1 DOTNET_CLI_TELEMETRY_OPTOUT=1
./install.sh
./printer.sh
# The tests run as a user of a profile of their own (HOME: the user files under .config/Talnolia, HKCU under
# .mono/registry), which the install step sets up as it does a user's and which is removed at the end: the users,
# settings and requests the tests make stay out of the profile of whoever runs them, whose own stay out of the tests.
profile=$(mktemp -d)
trap 'rm -rf "$profile"' EXIT
export HOME="$profile" XDG_CONFIG_HOME="$profile/.config"
mono tools/Talnolia.Install/bin/Debug/Talnolia.Install.exe . "${TALNOLIA_INSTALL:-install}" >/dev/null
# Each test class runs in a test process of its own: Mono's WinForms keeps process-wide state from the windows of one
# class's tests (the control the first UI thread made for the synchronization context, message queues and timers)
# that can stall the windows of the next.
failed=0
log=$(mktemp)
# A class that has not finished after five minutes (the longest takes about one) is stopped and run once more: its
# windows stalled, as Mono's WinForms rarely does; only the last run's figures count.
for class in $(sed -n 's/^\s*public class \([A-Za-z]*Tests\)\b.*/\1/p' tests/*Tests.cs); do
	for run in 1 2; do
		status=0
		timeout -k 10 300 xvfb-run -a env MONO_IOMAP=all dotnet test tests/Talnolia.Tests.csproj --no-build \
			--filter "FullyQualifiedName~Talnolia.Tests.$class." > "$log.class" 2>&1 || status=$?
		cat "$log.class"
		[ "$status" -ge 124 ] && [ "$run" = 1 ] && echo "$class stopped after 300 s; run again" && continue
		cat "$log.class" >> "$log"
		[ "$status" = 0 ] || failed=1
		break
	done
done
rm -f "$log.class"
# One closing line for the whole run: "N passed, N failed".
passes=$(sed -n 's/.*Passed: *\([0-9]*\).*/\1/p' "$log" | awk '{n+=$1} END {print n+0}')
failures=$(sed -n 's/.*Failed: *\([0-9]*\),.*/\1/p' "$log" | awk '{n+=$1} END {print n+0}')
rm -f "$log"
echo "$passes passed, $failures failed"
[ "$passes" -gt 0 ] && [ "$failures" -eq 0 ] && exit $failed
exit 1
