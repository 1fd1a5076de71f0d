#!/usr/bin/env bash
# Starts the PDM WebDAV server (WelviZa) on this machine.
# Usage: scripts/start-server.sh [port] [https: true|false]
# Builds the server when its output is missing, then runs it from the output folder (the content
# root: appsettings.webdav.production.json, Database/*.sql and the data folder WelviZaData live there).
set -euo pipefail
PORT="${1:-5000}"
HTTPS="${2:-false}"
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
ART="${ARTIFACTS_PATH:-/tmp/art-welviza}"
OUT="$ART/bin/WelviZa/debug"
if [ ! -f "$OUT/WelviZa.dll" ] || [ "${REBUILD:-0}" = "1" ]; then
    dotnet build "$ROOT/WelviZa/WelviZa.csproj" --artifacts-path "$ART" -nologo -v q
fi
cd "$OUT"
echo "WelviZa on http$([ "$HTTPS" = "true" ] && echo s)://localhost:$PORT/ (data: $OUT/WelviZaData)"
exec dotnet WelviZa.dll "$PORT" "$HTTPS"
