-- Stands in for what the Oracle server has built in and PostgreSQL lacks, for the SQL that the
-- screens send through the Oracle stand-in (OracleStandIn.cs rewrites DELETE without FROM,
-- <sequence>.NEXTVAL and SYSDATE). Loaded into each database (emr, his) by its owner or a superuser.

create schema if not exists oracle;
grant usage on schema oracle to public;

-- Oracle's one-row table.
create or replace view oracle.dual as select 'X'::varchar as dummy;
grant select on oracle.dual to public;

-- Oracle's to_date keeps the time of day and reads '' (Oracle's null) as null; PostgreSQL's own
-- to_date(text, text) drops the time. This one shadows it from the schema oracle, which the search
-- path below puts before pg_catalog. The code sends 'YYYY-MM-DD' and 'YYYY-MM-DD HH24:MI:SS' with
-- texts like '2026/12/14', '2026/12/14 17:53:55', '2026/12/14 0:00:00' and '2026-12-1'.
create or replace function oracle.to_date(text, text) returns timestamp
    language sql stable
    as $$ select pg_catalog.to_timestamp(nullif($1, ''), $2)::timestamp $$;

-- New sessions of this database find public's tables first, then oracle's names before pg_catalog's.
do $$
begin
    execute format('alter database %I set search_path = public, oracle, pg_catalog', current_database());
end
$$;
