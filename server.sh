#!/bin/bash
# Starts the translation server stand-in (stubs/TranslationServer) in the background unless something already
# listens on its port; builds it first when it isn't built. The program start scripts call this.
# Usage: ./server.sh [port, default 8417] [dataFolder, default <repo>/install/server]
cd "$(dirname "$0")" || exit 1
PORT=${1:-8417}
DATA=${2:-$PWD/install/server}
EXE=stubs/TranslationServer/bin/Debug/TranslationServer.exe
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; }
if listening; then
	exit 0
fi
if [ ! -f "$EXE" ]; then
	dotnet build stubs/TranslationServer/TranslationServer.csproj -v q -nologo || exit 1
fi
mkdir -p "$DATA"
# MONO_IOMAP=all as for the programs: the central site reads the install's Config.xml by the client's backslash path.
MONO_IOMAP=all nohup mono "$EXE" "$PORT" "$DATA" >>"$DATA/server.log" 2>&1 &
for i in $(seq 50); do
	listening && echo "Translation server on http://127.0.0.1:$PORT/ (data: $DATA, log: $DATA/server.log)" && exit 0
	sleep 0.2
done
echo "The translation server did not start; see $DATA/server.log" >&2
exit 1
