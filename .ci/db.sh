#!/usr/bin/env bash
# Starts PostgreSQL on 127.0.0.1:5432 and makes the role and database the program and the tests use.
# Installs Debian's postgresql package where the machine lacks it, and libgdiplus, which
# System.Drawing draws through on Linux (thumbnails, fonts).
set -euo pipefail
if ! command -v pg_ctlcluster >/dev/null 2>&1 || [ -z "$(ls /usr/lib/postgresql 2>/dev/null)" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
if ! dpkg -s libgdiplus >/dev/null 2>&1; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq libgdiplus >/dev/null
fi
ver=$(ls /usr/lib/postgresql | sort -n | tail -1)
if ! pg_lsclusters -h | grep -q "^$ver main"; then pg_createcluster "$ver" main >/dev/null; fi
pg_ctlcluster "$ver" main start 2>/dev/null || true
for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
# The tests make their schemas (hundreds of tables each) side by side: each needs many locks at once.
if [ "$(su postgres -c "psql -qtAc 'SHOW max_locks_per_transaction'")" -lt 1024 ]; then
  su postgres -c "psql -qc 'ALTER SYSTEM SET max_locks_per_transaction = 1024'"
  pg_ctlcluster "$ver" main restart
  for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
fi
db=${JALBENO_DB:-jalbeno}; user=${JALBENO_DB_USER:-jalbeno}; pass=${JALBENO_DB_PASSWORD:-jalbeno}
su postgres -c "psql -qtAc \"SELECT 1 FROM pg_roles WHERE rolname='$user'\"" | grep -q 1 \
  || su postgres -c "psql -qc \"CREATE ROLE $user LOGIN SUPERUSER PASSWORD '$pass'\""
su postgres -c "psql -qtAc \"SELECT 1 FROM pg_database WHERE datname='$db'\"" | grep -q 1 \
  || su postgres -c "createdb -O $user $db"
# An extension is one per database: made once here, in public, so that the tests' schemas, made side by side, share it
# (each would otherwise race to create it in its own schema).
su postgres -c "psql -qd $db -c 'CREATE EXTENSION IF NOT EXISTS citext SCHEMA public'"
