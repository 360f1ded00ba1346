#!/bin/bash
# Stands in for the Oracle servers' setup: makes the EMR and HIS databases on the local
# PostgreSQL 15 cluster, empty and fresh each run. Run as root:
#   starts cluster 15/main if it is down, makes the roles emr/emr and his/his (LOGIN) if missing,
#   drops and recreates the databases emr (owner emr) and his (owner his), loads oracle.sql into
#   both, db/emr.sql into emr as emr, and stubs/his/his.sql (if there) into his as his.
# The schemas are loaded over TCP 127.0.0.1 with the passwords, as the program connects.
set -euo pipefail

here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
hba=/etc/postgresql/15/main/pg_hba.conf

pg() { runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 "$@"; }

# The program logs in with a password over TCP: Debian's default pg_hba.conf has scram-sha-256
# for 127.0.0.1; put such a line first if it is missing.
if ! grep -Eq '^host[[:space:]]+all[[:space:]]+all[[:space:]]+127\.0\.0\.1/32[[:space:]]+(scram-sha-256|md5)' "$hba"; then
    sed -i '1i host    all             all             127.0.0.1/32            scram-sha-256' "$hba"
    pg_ctlcluster 15 main reload 2>/dev/null || true
fi

pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start

for i in $(seq 1 30); do
    pg -d postgres -c 'select 1' >/dev/null 2>&1 && break
    sleep 1
done

for role in emr his; do
    pg -d postgres <<EOF
do \$\$
begin
    if not exists (select 1 from pg_roles where rolname = '$role') then
        create role $role login password '$role';
    end if;
end
\$\$;
EOF
done

for db in emr his; do
    pg -d postgres -c "drop database if exists $db with (force)"
    pg -d postgres -c "create database $db owner $db encoding 'UTF8' template template0"
    pg -d "$db" < "$here/oracle.sql"
done

PGPASSWORD=emr psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U emr -d emr < "$root/db/emr.sql"
if [ -f "$root/stubs/his/his.sql" ]; then
    PGPASSWORD=his psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U his -d his < "$root/stubs/his/his.sql"
fi
echo "databases emr and his ready"
