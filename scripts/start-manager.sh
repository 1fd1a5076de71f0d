#!/usr/bin/env bash
# Starts the PDM server manager (PDMServerManager.exe) with mono under the display (Xvfb when
# no DISPLAY is set), managing the PDM server (WelviZa) on this machine.
# Usage: scripts/start-manager.sh
# Lays out the installed form the manager expects (as an installer would):
#   $PDM_INSTALL/            the server output, WelviZa.exe (the server assembly under the name the
#                            manager looks for) and the service scripts Pdm_*_WindowsService.bat
#   $PDM_INSTALL/Manager/    the manager
# Windows service control is the stand-in of stubs/ServiceControl: the service "WelviZa" is the
# server process run with `dotnet WelviZa.dll <port> <https>`; CMD.EXE comes from Manager/cmd.
# Builds the server and the manager when their output is missing (REBUILD=1 forces it).
set -euo pipefail
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
SERVER_ART="${ARTIFACTS_PATH:-/tmp/art-welviza}"
MANAGER_ART="${MANAGER_ARTIFACTS_PATH:-/tmp/art-manager}"
SERVER_OUT="$SERVER_ART/bin/WelviZa/debug"
MANAGER_OUT="$MANAGER_ART/bin/PDMServerManager/debug"
INSTALL="${PDM_INSTALL:-/tmp/pdm-server-install}"

if [ ! -f "$SERVER_OUT/WelviZa.dll" ] || [ "${REBUILD:-0}" = "1" ]; then
    dotnet build "$ROOT/WelviZa/WelviZa.csproj" --artifacts-path "$SERVER_ART" -nologo -v q
fi
if [ ! -f "$MANAGER_OUT/PDMServerManager.exe" ] || [ "${REBUILD:-0}" = "1" ]; then
    dotnet build "$ROOT/PDMServerManager/PDMServerManager.csproj" --artifacts-path "$MANAGER_ART" -nologo -v q
fi

mkdir -p "$INSTALL/Manager"
# the server's settings files are the manager's to edit once installed: copy them only once
for f in "$SERVER_OUT"/*; do
    case "$(basename "$f")" in
        appsettings*.json) [ -e "$INSTALL/$(basename "$f")" ] || cp -a "$f" "$INSTALL/" ;;
        *) cp -a "$f" "$INSTALL/" ;;
    esac
done
cp "$SERVER_OUT/WelviZa.dll" "$INSTALL/WelviZa.exe"
cp -a "$MANAGER_OUT"/. "$INSTALL/Manager/"
cp -a "$INSTALL/Manager/Pdm_Create_WindowsService.bat" "$INSTALL/Manager/Pdm_Delete_WindowsService.bat" "$INSTALL/"

export PATH="$INSTALL/Manager/cmd:$PATH"
cd "$INSTALL/Manager"
echo "PDM server manager in $INSTALL/Manager (server: $INSTALL, settings and data: ${XDG_DATA_HOME:-$HOME/.local/share})"
if [ -n "${DISPLAY:-}" ]; then
    exec mono PDMServerManager.exe
else
    exec xvfb-run -a mono PDMServerManager.exe
fi
