#!/usr/bin/env bash
# Installs MariaDB when it is missing, starts it when it is not running, and recreates the
# database "parking" and its user from the .sql files beside this script.
set -e
cd "$(dirname "$0")"
if [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
    service mariadb start || { mkdir -p /run/mysqld; chown mysql:mysql /run/mysqld; (mariadbd-safe >/dev/null 2>&1 &); }
    for i in $(seq 60); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb <<'SQL'
DROP DATABASE IF EXISTS parking;
CREATE DATABASE parking CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
DROP USER IF EXISTS 'parking'@'localhost';
CREATE USER 'parking'@'localhost' IDENTIFIED BY 'parking';
GRANT ALL ON parking.* TO 'parking'@'localhost';
SQL
for f in *.sql; do
    mariadb parking < "$f"
done
