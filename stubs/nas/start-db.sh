#!/usr/bin/env bash
# The NAS box's database for server mode, on this machine (run as root): Debian's MariaDB
# (apt-get install mariadb-server), started in the background without systemd on 127.0.0.1:3306
# unless it already answers; the box's id file /etc/config/qnapid (nas.py); the database
# "bloodbank" with the program's tables (BrideVex/sql/schema.sql) and the box's database user
# (AccXess, password derived from the box id as the program derives it). MariaDB reads files for
# LOAD DATA INFILE only from /etc/config (--secure-file-priv).
# usage: start-db.sh [BOX_ID]     (default: the id of nas.py)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
schema="$here/../../BrideVex/sql/schema.sql"
id_args=()
if [ $# -gt 0 ]; then id_args=(--id "$1"); fi

install -d -m 755 /etc/config
setup_sql=$(python3 "$here/nas.py" "${id_args[@]}" --setup /etc/config/qnapid)
chmod 644 /etc/config/qnapid

if ! mariadb-admin ping --silent >/dev/null 2>&1; then
  [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql --datadir=/var/lib/mysql >/dev/null
  install -d -o mysql -g mysql /run/mysqld
  nohup setsid mariadbd --user=mysql --datadir=/var/lib/mysql --bind-address=127.0.0.1 --port=3306 \
    --secure-file-priv=/etc/config >/var/log/alnevia-mariadb.log 2>&1 &
  for _ in $(seq 60); do
    mariadb-admin ping --silent >/dev/null 2>&1 && break
    sleep 1
  done
  mariadb-admin ping --silent >/dev/null || { cat /var/log/alnevia-mariadb.log; exit 1; }
fi

mariadb -e 'CREATE DATABASE IF NOT EXISTS `bloodbank` CHARACTER SET utf8mb4'
mariadb <<<"$setup_sql"
mariadb bloodbank < "$schema"
echo "MariaDB answers on 127.0.0.1:3306: database bloodbank, user AccXess, id file /etc/config/qnapid"
