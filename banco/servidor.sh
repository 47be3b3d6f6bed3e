#!/bin/sh
# Installs (only where missing) and starts the PostgreSQL server that the tests use.
set -e
dpkg -s postgresql >/dev/null 2>&1 || (apt-get update && apt-get install -y postgresql)
service postgresql start
su postgres -c "psql -q -c \"ALTER ROLE postgres PASSWORD 'postgres'\""
