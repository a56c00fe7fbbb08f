#!/bin/bash
# Starts MariaDB on 127.0.0.1:3306 (as root), creates the database and its user if missing,
# and loads src/App_Data/VELDATIXTest.sql (schema and seed; loading it again resets the data).
set -e
cd "$(dirname "$0")"
if ! mariadb-admin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  # MySql.Data 6.9 can't read the collations with a NULL id that MariaDB 10.10+ lists otherwise.
  mysqld_safe --bind-address=127.0.0.1 --old-mode=UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS >/dev/null 2>&1 &
  for i in $(seq 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb -e "CREATE DATABASE IF NOT EXISTS VELDATIXTest;
  CREATE USER IF NOT EXISTS 'kendodatesample'@'127.0.0.1' IDENTIFIED BY 'kendodatesample';
  GRANT ALL ON VELDATIXTest.* TO 'kendodatesample'@'127.0.0.1';"
mariadb VELDATIXTest < src/App_Data/VELDATIXTest.sql
