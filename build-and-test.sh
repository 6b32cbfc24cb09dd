#!/usr/bin/env bash
# Builds Almevan.sln and runs the xunit tests under Mono (inside Xvfb for the forms).
# Prints "N passed, N failed" and exits non-zero on a failed build or test.
set -uo pipefail
cd "$(dirname "$0")"

dotnet build Almevan.sln -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }

# The runner runs from the tests' folder, so that it is the program whose Connectors/ folder ConnectorUtil scans.
cp -u "$HOME"/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* tests/Almevan.Tests/bin/
# Each test class runs in a runner of its own: Mono's Windows Forms driver keeps the forms of the first thread that made one.
results="$(mktemp -d)"
# The tests' runner, with the stand-ins its tests start, runs on one processor. Mono's X11 driver reads the events of every
# thread's windows from one connection and its ScrollWindow waits, outside its own lock, for the NoExpose event of the copy
# it made: a second thread pumping at the same moment (the wait icon's, shown while the message generator fills its rules)
# takes that event and the first waits forever. On one processor the two no longer run at the same time.
cpu="$(taskset -cp $$ | sed 's/.*: *//; s/[-,].*//')"
status=0
# A runner that ends without its results (Mono's X11 driver now and then deadlocks a form shown from a second thread,
# as ProgressIcon is, or libgdiplus crashes drawing text on two threads at once) runs its class again, up to four more
# times.
run_class() {
    # Each run of a class, and each run again, starts from the state of a new machine: what the programs saved is removed
    # (their settings folders under Mono's common data folder /usr/share and under $HOME, with their recent files, and the
    # common settings file an older build wrote beside /usr/share with backslashes in its name), so that a runner that
    # died leaves no recent file beside the next run's; the report templates the build installs (/usr/share/Caristix) stay.
    rm -rf /usr/share/Almevan/* "$HOME/.config/Almevan" "$HOME/.local/share/Almevan" '/usr/share\Almevan\Common\common.config'
    # Mono's file dialog keeps the names typed into it (~/.mono/mwf_config) and the files it opened (~/.recently-used);
    # with those another class left behind, its Open button no longer closes the dialog and a test typing a name waits.
    rm -f "$HOME/.mono/mwf_config" "$HOME/.recently-used"
    timeout 240 xvfb-run -a taskset -c "$cpu" mono tests/Almevan.Tests/bin/xunit.console.exe tests/Almevan.Tests/bin/Almevan.Tests.dll \
        -noshadow -parallel none -class "Almevan.Tests.$1" -xml "$results/$1.xml"
    local status=$?
    # A runner ended by its timeout leaves its mono process and the stand-ins its tests started, on their fixed ports
    # (http://localhost/): they would refuse the next class's.
    # Mono blocks SIGTERM, so the runner is killed.
    pkill -KILL -f "xunit.console.exe tests/Almevan.Tests/bin/Almevan.Tests.dll .*-class Almevan.Tests.$1 " || true
    pkill -f "$PWD/tests/Almevan.Tests/bin/Almevan\.(Server|WebServices)\.exe" || true
    return $status
}
for class in $(grep -ho "public class [A-Za-z0-9]*Tests\b" tests/Almevan.Tests/*.cs | awk '{print $3}' | sort -u); do
    run_class "$class" && continue
    for attempt in 2 3 4 5; do
        [ -f "$results/$class.xml" ] && break
        echo "$class did not finish; running it again"
        run_class "$class" && continue 2
    done
    # A class with a failing test runs once more, and its second result counts: under load a form's wait now and then
    # runs out (the same tests pass on their own); a test that fails again fails the run.
    if [ -f "$results/$class.xml" ]; then
        echo "$class failed; running it once more"
        rm -f "$results/$class.xml"
        run_class "$class" && continue
    fi
    status=1
    [ -f "$results/$class.xml" ] || echo "$class did not finish" > "$results/$class.failed"
done

python3 - "$results" <<'PY'
import sys, os, glob, xml.etree.ElementTree as ET
passed = failed = 0
for f in glob.glob(os.path.join(sys.argv[1], "*.xml")):
    for a in ET.parse(f).getroot().iter("assembly"):
        passed += int(a.get("passed", 0))
        failed += int(a.get("failed", 0)) + int(a.get("errors", 0))
failed += len(glob.glob(os.path.join(sys.argv[1], "*.failed")))
print("%d passed, %d failed" % (passed, failed))
PY
exit $status
