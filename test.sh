#!/usr/bin/env bash
# Builds the three parts and runs their tests on Debian 12, installing with apt-get what is missing,
# and sets up the tests' MariaDB database on this machine.
set -euo pipefail
cd "$(dirname "$0")"

missing=""
for package in mono-complete libgdiplus mariadb-server; do
    dpkg -s "$package" > /dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

if ! mariadb-admin ping > /dev/null 2>&1; then
    service mariadb start
fi
# MySql.Data 6.9.12 fails on the collations whose id is NULL, which MariaDB lists from 10.10 on.
mariadb -e "SET GLOBAL old_mode = 'UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS';
    CREATE DATABASE IF NOT EXISTS zenvirex;
    CREATE USER IF NOT EXISTS 'zenvirex'@'localhost' IDENTIFIED BY 'zenvirex';
    GRANT ALL ON zenvirex.* TO 'zenvirex'@'localhost';"
mariadb zenvirex < ZenviRex.DataLogic/sql/schema.sql

dotnet test tests
