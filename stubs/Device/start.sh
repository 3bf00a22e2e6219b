#!/usr/bin/env bash
# Stand-in for the office devices' DIS service: builds the stand-in, starts it in the background under Mono,
# waits until the first device's port answers and writes its pid to stubs/Device/bin/device.pid
# (log: stubs/Device/bin/device.log). Arguments go to the program (see Program.cs), e.g.
#   start.sh --devices bin/run/ManagedDevices.xml --refuse 127.0.0.3=ApplicationOperation-38
# Without --devices/--setting it reads bin/run/ManagedDevices.xml and bin/Valrotro.Dam.WorkerProcess.Setting.xml.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/../.." && pwd)"
dotnet build "$here/Device.csproj" -nologo -v q >/dev/null || dotnet build "$here/Device.csproj" -nologo -v q
pidfile="$here/bin/device.pid"
log="$here/bin/device.log"
if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
  echo "device stand-in already runs (pid $(cat "$pidfile"))"
  exit 0
fi
mkdir -p "$here/bin"
nohup mono "$root/bin/DeviceStandIn.exe" "$@" >"$log" 2>&1 &
echo $! >"$pidfile"
for _ in $(seq 1 120); do
  first=$(grep -o -m1 'listening on http://[0-9.]*:[0-9]*' "$log" | sed 's|.*http://||' || true)
  if [ -n "$first" ] && (exec 3<>"/dev/tcp/${first%:*}/${first#*:}") 2>/dev/null; then
    grep 'listening on' "$log"
    echo "device stand-in runs (pid $(cat "$pidfile"))"
    exit 0
  fi
  if ! kill -0 "$(cat "$pidfile")" 2>/dev/null; then
    echo "device stand-in did not start:" >&2
    cat "$log" >&2
    rm -f "$pidfile"
    exit 1
  fi
  sleep 0.5
done
echo "device stand-in: no device answers" >&2
cat "$log" >&2
exit 1
