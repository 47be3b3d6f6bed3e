#!/bin/sh
# Installs (only where missing) and starts the PostgreSQL server that the tests use.
set -e
dpkg -s postgresql >/dev/null 2>&1 || (apt-get update && apt-get install -y postgresql)
# A lock file left by an image of a running server blocks the start.
pg_isready -q || { rm -f /var/run/postgresql/.s.PGSQL.*; service postgresql start; }
su postgres -c "psql -q -c \"ALTER ROLE postgres PASSWORD 'postgres'\""
