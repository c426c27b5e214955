#!/bin/sh
# Runs the update server stand-in on 127.0.0.1:PORT (default 8080) over build/server: the sample folder
# stubs/server with the program stand-in (stubs/ELDANORProline.cs) built into its full package.
set -e
cd "$(dirname "$0")/.."
rm -rf build/server && mkdir -p build && cp -r stubs/server build/server
mcs -nologo -target:winexe -r:System.Windows.Forms -out:build/server/upgrade/WMSLableProline/setup/app/ELDANORProline.exe stubs/ELDANORProline.cs
mcs -nologo -out:build/UpdateServer.exe stubs/UpdateServer.cs
exec mono build/UpdateServer.exe build/server "${1:-8080}"
