#!/usr/bin/env bash
# Stand-in for the console's web site: assembles the site folder stubs/Web/bin/site and serves it on
# 127.0.0.1:<port> with nginx in front of fastcgi-mono-server4 (on <port>+1), waits until a page answers and
# writes the pids to stubs/Web/bin/nginx.pid and fastcgi.pid (logs beside them).
# The console's data (its registration of the plug-in, menus, the user's privileges, (empty) device list and system
# settings: console/*.xml) is put in the stores in bin/run/ by console.sh.
# The site folder holds links: the files of stubs/Web (web.config, Global.asax, master page, the console's
# placeholder pages); bin/ -> the built bin/ (run `dotnet build Dam.slnx` or test.sh first); and each page and
# user control (src/**/*.aspx, *.ascx; web service src/**/*.asmx) in the folder of the namespace of its class:
# Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement[.X.Y] -> Plugin/DeviceApplicationManagement[/X/Y]
# (a class without namespace: Plugin/DeviceApplicationManagement).   Usage: start.sh [port]   (default 18090)
set -euo pipefail
PATH="$PATH:/usr/sbin"
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/../.." && pwd)"
port=${1:-18090}
run="$here/bin"
site="$run/site"
bash "$here/console.sh"
if [ -f "$run/nginx.pid" ] && kill -0 "$(cat "$run/nginx.pid")" 2>/dev/null; then
  echo "site already runs on 127.0.0.1:$(cat "$run/port") (nginx pid $(cat "$run/nginx.pid"))"
  exit 0
fi
rm -rf "$site" "$run/tmp"
mkdir -p "$site/bin" "$run/tmp" "$root/bin/run"
for f in "$here"/*; do
  case "${f##*/}" in bin|console|*.sh|*.md) ;; *) ln -s "$f" "$site/" ;; esac
done
for f in "$root"/bin/*; do
  case "${f##*/}" in tests) ;; *) ln -s "$f" "$site/bin/" ;; esac
done
shopt -s globstar
for f in "$root"/src/**/*.aspx "$root"/src/**/*.ascx "$root"/src/**/*.asmx; do
  [ -e "$f" ] || continue
  class=$(grep -o -m1 ' \(Inherits\|Class\)="[^"]*"' "$f" | sed 's/.*="\(.*\)"/\1/')
  namespace=""
  case "$class" in *.*) namespace=${class%.*} ;; esac
  dir="$site/Plugin/DeviceApplicationManagement$(printf %s "${namespace#Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement}" | tr . /)"
  mkdir -p "$dir"
  ln -s "$f" "$dir/"
done
cat >"$run/nginx.conf" <<CONF
daemon off;
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx.error.log;
events { worker_connections 64; }
http {
  access_log $run/nginx.access.log;
  client_body_temp_path $run/tmp/body;
  fastcgi_temp_path $run/tmp/fastcgi;
  proxy_temp_path $run/tmp/proxy;
  uwsgi_temp_path $run/tmp/uwsgi;
  scgi_temp_path $run/tmp/scgi;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$((port + 1));
    }
  }
}
CONF
echo "$port" >"$run/port"
MONO_IOMAP=all TMPDIR="$run/tmp" nohup fastcgi-mono-server4 /applications=/:"$site" \
  /socket=tcp:127.0.0.1:$((port + 1)) >"$run/fastcgi.log" 2>&1 &
echo $! >"$run/fastcgi.pid"
nohup nginx -c "$run/nginx.conf" >"$run/nginx.log" 2>&1 &
for _ in $(seq 1 240); do
  code=$(curl -s -o /dev/null -w '%{http_code}' --max-time 60 "http://127.0.0.1:$port/Menu/MenuTop.aspx" || true)
  if [ "$code" = 200 ]; then
    echo "site runs on http://127.0.0.1:$port/ (nginx pid $(cat "$run/nginx.pid"), fastcgi pid $(cat "$run/fastcgi.pid"))"
    exit 0
  fi
  sleep 0.5
done
echo "site: http://127.0.0.1:$port/ does not answer" >&2
cat "$run/fastcgi.log" "$run/nginx.error.log" >&2 || true
bash "$here/stop.sh"
exit 1
