#!/bin/sh
# Builds IUploader, lays out out/ (the stand-ins from stubs/ beside IUploader.exe, the given list
# file as applist.txt) and runs it there under Mono: on $DISPLAY, or under Xvfb with fluxbox.
set -e
top=$(cd "$(dirname "$0")" && pwd)
list=$(cd "$(dirname "$1")" && pwd)/$(basename "$1")
dotnet build "$top/src/IUploader.csproj" -o "$top/out"
sh "$top/stubs/layout.sh" "$top/out"
cp "$list" "$top/out/applist.txt"
cd "$top/out"
if [ -z "$DISPLAY" ]; then
    export DISPLAY=:97
    Xvfb "$DISPLAY" -screen 0 1024x768x24 >/dev/null 2>&1 &
    xvfb=$!
    trap 'kill $xvfb' EXIT
    sleep 1
    fluxbox >/dev/null 2>&1 &
fi
MONO_IOMAP=all mono IUploader.exe
