#!/bin/sh
# Lays the stand-ins beside IUploader.exe in the folder given: the device libraries built with
# gcc, DllController.exe and sDHCPServer.exe; netsh.exe goes to /Windows/System32.
set -e
stubs=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1" /Windows/System32
gcc -shared -fPIC -o "$1/libInitialDll.so" "$stubs/device.c"
cp "$1/libInitialDll.so" "$1/libNN3DllsForN2KUploader.so"
cp "$stubs/DllController.exe" "$stubs/sDHCPServer.exe" "$1/"
cp "$stubs/netsh.exe" /Windows/System32/netsh.exe
chmod +x "$1/DllController.exe" "$1/sDHCPServer.exe" /Windows/System32/netsh.exe
