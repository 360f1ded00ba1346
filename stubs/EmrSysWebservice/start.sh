#!/bin/bash
# Starts the stand-in for the EMR web service server (EmrSysWebservice) in the background:
# builds it if needed, makes the report folder of its App.config (MRErrorReport), and waits
# until its port answers. Does nothing when the port already answers.
# Its pid and log go to $EMRWS_RUN (default /tmp/emr-ws).
set -e
here="$(cd "$(dirname "$0")" && pwd)"
run="${EMRWS_RUN:-/tmp/emr-ws}"
port=8731
exe="$here/bin/Debug/net48/EmrSysWebservice.exe"

answers() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }

if answers; then
    echo "EmrSysWebservice already answers on 127.0.0.1:$port"
    exit 0
fi

# Build when the program is missing or older than its sources or settings.
if [ ! -f "$exe" ] || [ -n "$(find "$here" "$here/../../src/EmrSysWebservices/IEmrSysWebservice.cs" \
        -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' -o -name 'App.config' \) -newer "$exe")" ]; then
    dotnet build "$here/EmrSysWebservice.csproj" -nologo -v q
fi

mkdir -p "$run" /tmp/emr-reports
nohup mono "$exe" >"$run/ws.log" 2>&1 &
echo $! >"$run/ws.pid"

for i in $(seq 1 60); do
    if answers; then
        echo "EmrSysWebservice started (pid $(cat "$run/ws.pid"), log $run/ws.log)"
        exit 0
    fi
    if ! kill -0 "$(cat "$run/ws.pid")" 2>/dev/null; then
        echo "EmrSysWebservice exited; log:" >&2
        cat "$run/ws.log" >&2
        exit 1
    fi
    sleep 0.5
done
echo "EmrSysWebservice did not answer on 127.0.0.1:$port; log $run/ws.log" >&2
exit 1
