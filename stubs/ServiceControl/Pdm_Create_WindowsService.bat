#!/bin/sh
# Stand-in (Linux) for the server installer's Pdm_Create_WindowsService.bat, which registers the
# Windows service "WelviZa" for the WelviZa.exe beside it: usage Pdm_Create_WindowsService.bat
# <port> <True|False>. Writes the registration that stubs/ServiceControl's ServiceController reads
# (one folder per service under $SERVICECONTROL_HOME, default ~/.local/share/ServiceControl).
SCM="${SERVICECONTROL_HOME:-${XDG_DATA_HOME:-$HOME/.local/share}/ServiceControl}"
DIR="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$SCM/WelviZa" || exit 1
printf '"%s" %s %s\n' "$DIR/WelviZa.exe" "${1:-5000}" "${2:-False}" > "$SCM/WelviZa/binPath"
echo auto > "$SCM/WelviZa/start"
