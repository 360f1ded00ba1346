#!/bin/bash
# Builds everything, brings up the databases and stand-ins, and runs all tests from the kit folder
# under Xvfb.
set -e
cd "$(dirname "$0")"
bash stubs/up.sh fresh
dotnet build -c Release tests/ELBEREX.Emr.Tests.csproj -nologo -v q
export LANG=zh_CN.UTF-8 MONO_IOMAP=all PATH="$PWD/kit:$PATH"
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
cd kit
# Xvfb writes its display number to fd 3 once it takes connections; -noreset keeps it from
# refusing clients while it resets after one leaves.
rm -f display
Xvfb -displayfd 3 -screen 0 1280x1024x24 -nolisten tcp -noreset 3>display 2>/dev/null &
xvfb=$!
trap 'kill $xvfb; wait $xvfb' EXIT
until [ -s display ]; do kill -0 $xvfb; sleep 0.1; done
export DISPLAY=:$(cat display)
# A native crash ends mono at once instead of hanging in its crash reporter. Mono's libgdiplus
# can abort at random (heap corruption inside pango): such a run, not a failing one, is run again.
export MONO_DEBUG=no-gdb-backtrace
set +e
for attempt in 1 2; do
    rm -f results.xml
    timeout -k 10 600 mono "$runner" ../tests/bin/Release/net48/ELBEREX.Emr.Tests.dll -parallel none -noshadow -xml results.xml "$@"
    status=$?
    [ $status -lt 124 ] && break
done
python3 - <<'PY'
import xml.etree.ElementTree as et
a = et.parse('results.xml').getroot().find('assembly')
print('%s passed, %d failed' % (a.get('passed'), int(a.get('failed')) + int(a.get('errors'))))
PY
exit $status
