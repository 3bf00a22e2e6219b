#!/usr/bin/env bash
# Builds every project of the solution and runs the xunit tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Dam.slnx -nologo -v q
runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472" -name xunit.console.exe | head -1)
status=0
mono "$runner" bin/tests/Valrotro.Dam.Tests.dll -parallel none -noshadow -xml bin/tests/results.xml "$@" || status=$?
total=$(grep -o 'total="[0-9]*"' bin/tests/results.xml | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' bin/tests/results.xml | head -1 | tr -dc 0-9)
skipped=$(grep -o 'skipped="[0-9]*"' bin/tests/results.xml | head -1 | tr -dc 0-9)
echo "$((total - failed - skipped)) passed, $failed failed, $skipped skipped"
exit $status
