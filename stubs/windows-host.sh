#!/bin/sh
# Stand-in for three things every Windows host has and Mono lacks: "\" in paths (MONO_IOMAP=all), the
# current user's registry key SOFTWARE\Microsoft\Windows\CurrentVersion, and the user's desktop folder.
# Runs the given command on that host; with none, the built launcher.
export MONO_IOMAP=all
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion" "$HOME/Desktop"
[ $# -gt 0 ] || set -- mono "$(dirname "$0")/../build/ELDANOR.CS.Startup.exe"
exec "$@"
