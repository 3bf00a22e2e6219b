#!/usr/bin/env bash
# Stand-in for the console's web site: stops the nginx and fastcgi-mono-server4 that start.sh started
# (pids in stubs/Web/bin/nginx.pid and fastcgi.pid).
set -uo pipefail
run="$(cd "$(dirname "$0")" && pwd)/bin"
for name in nginx fastcgi; do
  [ -f "$run/$name.pid" ] || continue
  pid=$(cat "$run/$name.pid")
  if kill "$pid" 2>/dev/null; then
    for _ in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.25; done
    kill -9 "$pid" 2>/dev/null || true
  fi
  rm -f "$run/$name.pid"
done
