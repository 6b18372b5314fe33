#!/usr/bin/env bash
# Installs Debian's MariaDB when it is missing, starts it on localhost when it is not running,
# creates the local user of the three databases and loads db/schema.sql into fresh databases.
# Run as root; running it again gives fresh, empty databases.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mariadbd >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    mariadbd-safe --user=mysql --bind-address=127.0.0.1 >/dev/null 2>&1 &
    for _ in $(seq 60); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb < schema.sql
for host in localhost 127.0.0.1; do
    mariadb -e "CREATE USER IF NOT EXISTS 'valrelio'@'$host' IDENTIFIED BY 'valrelio';
        GRANT ALL ON JAKMS_New.* TO 'valrelio'@'$host';
        GRANT ALL ON ScheduledTask.* TO 'valrelio'@'$host';
        GRANT ALL ON PublicLib_New.* TO 'valrelio'@'$host';"
done
echo "MariaDB is ready on localhost:3306 (user valrelio)."
