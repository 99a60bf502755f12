#!/usr/bin/env bash
# Stand-in for SQL Server: installs and starts MariaDB from Debian's packages, loads the schema and
# the sample rows anew, and makes the login that example/App.config names. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")/.."

if ! dpkg -s mariadb-server > /dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi

service mariadb start
mariadb -e "DROP DATABASE IF EXISTS dbo"
mariadb < src/DA/DeviceManagement.sql
mariadb dbo < stubs/sample.sql
mariadb -e "CREATE USER IF NOT EXISTS 'solmetix'@'localhost' IDENTIFIED BY 'solmetix'; GRANT ALL ON dbo.* TO 'solmetix'@'localhost'"
