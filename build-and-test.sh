#!/usr/bin/env bash
# Builds everything (both programs, the stand-ins, the tests) and runs the tests under Mono on a virtual display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Program.sln
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
export MONO_IOMAP=all
rm -f tests/bin/results.xml
rc=0
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll \
    -noshadow -xml tests/bin/results.xml "$@" || rc=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("tests/bin/results.xml").getroot().find("assembly")
print(f"{int(a.get('passed'))} passed, {int(a.get('failed'))} failed, {int(a.get('skipped'))} skipped")
PY
exit $rc
