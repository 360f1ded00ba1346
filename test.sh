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
set +e
xvfb-run -a mono "$runner" ../tests/bin/Release/net48/ELBEREX.Emr.Tests.dll -parallel none -noshadow -xml results.xml "$@"
status=$?
python3 - <<'PY'
import xml.etree.ElementTree as et
a = et.parse('results.xml').getroot().find('assembly')
print('%s passed, %d failed' % (a.get('passed'), int(a.get('failed')) + int(a.get('errors'))))
PY
exit $status
