#!/usr/bin/env bash
# Stand-in for the office devices' DIS service: stops the stand-in that start.sh started (pid in
# stubs/Device/bin/device.pid). Usage: stop.sh
set -uo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
pidfile="$here/bin/device.pid"
[ -f "$pidfile" ] || exit 0
pid=$(cat "$pidfile")
if kill "$pid" 2>/dev/null; then
  for _ in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.25; done
  kill -9 "$pid" 2>/dev/null || true
fi
rm -f "$pidfile"
