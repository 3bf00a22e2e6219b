#!/usr/bin/env bash
# Stand-in for Microsoft SQL Server: builds the stand-in, starts it in the background, waits until
# its port answers and writes its pid to bin/sqlserver.<port>.pid (log: bin/sqlserver.<port>.log).
# Usage: start.sh [settings.json]
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
settings="$(cd "$(dirname "${1:-$here/settings.json}")" && pwd)/$(basename "${1:-$here/settings.json}")"
dotnet build "$here/SqlServer.csproj" -nologo -v q >/dev/null || dotnet build "$here/SqlServer.csproj" -nologo -v q
addr=$(grep -o '"Address"[^,}]*' "$settings" | sed 's/.*:[^"]*"\([^"]*\)".*/\1/' || true)
addr=${addr:-127.0.0.1}
port=$(grep -o '"Port"[^,}]*' "$settings" | tr -dc 0-9)
pidfile="$here/bin/sqlserver.$port.pid"
log="$here/bin/sqlserver.$port.log"
if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
  echo "SQL Server stand-in already runs on port $port (pid $(cat "$pidfile"))"
  exit 0
fi
mkdir -p "$here/bin"
nohup dotnet "$here/bin/SqlServerStandIn.dll" "$settings" >"$log" 2>&1 &
echo $! >"$pidfile"
for _ in $(seq 1 120); do
  if (exec 3<>"/dev/tcp/$addr/$port") 2>/dev/null; then
    echo "SQL Server stand-in listens on $addr:$port (pid $(cat "$pidfile"))"
    exit 0
  fi
  if ! kill -0 "$(cat "$pidfile")" 2>/dev/null; then
    echo "SQL Server stand-in did not start:" >&2
    cat "$log" >&2
    rm -f "$pidfile"
    exit 1
  fi
  sleep 0.5
done
echo "SQL Server stand-in: port $port does not answer" >&2
cat "$log" >&2
exit 1
