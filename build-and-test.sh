#!/usr/bin/env bash
# Builds Almevan.sln and runs the xunit tests under Mono (inside Xvfb for the forms).
# Prints "N passed, N failed" and exits non-zero on a failed build or test.
set -uo pipefail
cd "$(dirname "$0")"

dotnet build Almevan.sln -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }

# The runner runs from the tests' folder, so that it is the program whose Connectors/ folder ConnectorUtil scans.
# The tests run one at a time: Mono's Windows Forms driver serves the forms of one thread at a time.
cp -u "$HOME"/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* tests/Almevan.Tests/bin/
result="$(mktemp -d)/results.xml"
xvfb-run -a mono tests/Almevan.Tests/bin/xunit.console.exe tests/Almevan.Tests/bin/Almevan.Tests.dll -noshadow -parallel none -xml "$result"
status=$?

if [ -f "$result" ]; then
    python3 - "$result" <<'PY'
import sys, xml.etree.ElementTree as ET
root = ET.parse(sys.argv[1]).getroot()
passed = sum(int(a.get("passed", 0)) for a in root.iter("assembly"))
failed = sum(int(a.get("failed", 0)) + int(a.get("errors", 0)) for a in root.iter("assembly"))
print("%d passed, %d failed" % (passed, failed))
PY
else
    echo "0 passed, 1 failed"
    status=1
fi
exit $status
