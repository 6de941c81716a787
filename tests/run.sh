#!/bin/bash
# Builds the program and its tests, then runs the tests under Mono with the xunit console runner,
# in an Xvfb display of its own when there is none.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/ralriVel.Tests/ralriVel.Tests.csproj -c Release -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
out=tests/ralriVel.Tests/bin/Release/net48
export MONO_IOMAP=all
display=()
if [ -z "${DISPLAY:-}" ]; then
    display=(xvfb-run -a -s "-screen 0 1024x768x24")
fi
status=0
rm -f "$out/results.xml"
"${display[@]}" mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" "$out/ralriVel.Tests.dll" -noshadow -parallel none -xml "$out/results.xml" "$@" || status=$?
[ -f "$out/results.xml" ] && python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as tree
runs = tree.parse(sys.argv[1]).getroot().findall('assembly')
print('%d passed, %d failed' % (sum(int(a.get('passed')) for a in runs), sum(int(a.get('failed')) + int(a.get('errors', 0)) for a in runs)))
PY
exit $status
