#!/bin/bash
# Brings up what the screens need on this machine, in place of the hospital's servers: the build,
# PostgreSQL with the EMR and HIS databases (stubs/OracleStandIn), the EMR web service stand-in
# (stubs/EmrSysWebservice), the kit folder kit/ that the screens run from (stubs/his) and, where
# CUPS is installed, the printer (stubs/printer.sh).
# The databases are made anew when they are missing, or always with: up.sh fresh
set -e
cd "$(dirname "$0")/.."
dotnet build -c Release src/ELBEREX.Emr.csproj -nologo -v q
pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
if [ "$1" = fresh ] || ! runuser -u postgres -- psql -Atc "select 1 from pg_database where datname = 'his'" | grep -q 1; then
    bash stubs/OracleStandIn/setup-db.sh
    # The web service stand-in's pooled connections went with the old databases: stop the one
    # that stubs/EmrSysWebservice/start.sh started from this checkout.
    pid=$(cat "${EMRWS_RUN:-/tmp/emr-ws}/ws.pid" 2>/dev/null) || true
    if [ -n "$pid" ] && grep -qaF "$PWD/stubs/EmrSysWebservice/" "/proc/$pid/cmdline" 2>/dev/null; then
        kill "$pid"
        for i in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    fi
fi
bash stubs/EmrSysWebservice/start.sh
bash stubs/his/kit.sh src/bin/Release/net48 kit
if command -v cupsd >/dev/null; then bash stubs/printer.sh; fi
