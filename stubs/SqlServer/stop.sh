#!/usr/bin/env bash
# Stand-in for Microsoft SQL Server: stops the stand-in that start.sh started with the same settings
# (pid in bin/sqlserver.<port>.pid). Usage: stop.sh [settings.json]
set -uo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
settings="${1:-$here/settings.json}"
port=$(grep -o '"Port"[^,}]*' "$settings" | tr -dc 0-9)
pidfile="$here/bin/sqlserver.$port.pid"
[ -f "$pidfile" ] || exit 0
pid=$(cat "$pidfile")
if kill "$pid" 2>/dev/null; then
  for _ in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.25; done
  kill -9 "$pid" 2>/dev/null || true
fi
rm -f "$pidfile"
