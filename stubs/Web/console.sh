#!/usr/bin/env bash
# Puts the console's data (console/*.xml: its registration of the plug-in, menus, the user's privileges, its device
# list and system settings) in the stores in bin/run/ that the site, the worker and the scheduler stand-in read: a
# store that is missing is copied; the system settings of console/SystemConfig.xml that bin/run/SystemConfig.xml
# lacks are added to it. Run by start.sh.   Usage: console.sh
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
run="$here/../../bin/run"
mkdir -p "$run"
for f in "$here"/console/*.xml; do
  [ -e "$run/${f##*/}" ] || cp "$f" "$run/"
done
{ grep -o '<setting name="[^"]*"[^>]*>' "$here/console/SystemConfig.xml" || true; } | while read -r setting; do
  name=${setting#*name=\"}
  name=${name%%\"*}
  grep -qF "name=\"$name\"" "$run/SystemConfig.xml" ||
    sed -i "s#<systemConfig */>#<systemConfig></systemConfig>#; s#</systemConfig>#  $setting\n</systemConfig>#" "$run/SystemConfig.xml"
done
