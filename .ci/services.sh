#!/usr/bin/env bash
# Database servers for the provider tests: installs (if missing) and starts MariaDB, PostgreSQL and
# Firebird on localhost, FTP (vsftpd) and SFTP (OpenSSH) for the profile tests, unixODBC with the
# MariaDB, PostgreSQL and SQLite ODBC drivers, and creates the test user and database in each
# server (user galvotor, password galvotor, database galvotor_test; for Firebird the file
# /var/lib/firebird/3.0/data/galvotor_test.fdb). Idempotent; runs as root with no display. The
# tests read GALVOTOR_MYSQL, GALVOTOR_PG, GALVOTOR_ODBC and GALVOTOR_FIREBIRD (connection strings)
# and default to these values.
set -u
export DEBIAN_FRONTEND=noninteractive
DB=galvotor_test; USR=galvotor; PW=galvotor

need=""
for p in mariadb-server mariadb-client postgresql unixodbc odbc-mariadb odbc-postgresql libsqliteodbc \
    firebird3.0-server firebird3.0-utils vsftpd openssh-server; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  log=$(mktemp)
  { apt-get update -q && apt-get install -y -q --no-install-recommends $need; } >"$log" 2>&1 \
    || { cat "$log"; exit 1; }
  rm -f "$log"
fi

# MariaDB: start it unless it answers, then the user and the database (root logs in by the unix socket).
if ! mariadb-admin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null || exit 1
fi
for i in $(seq 1 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
mariadb -u root <<SQL || exit 1
CREATE DATABASE IF NOT EXISTS $DB;
CREATE USER IF NOT EXISTS '$USR'@'localhost' IDENTIFIED BY '$PW';
CREATE USER IF NOT EXISTS '$USR'@'127.0.0.1' IDENTIFIED BY '$PW';
GRANT ALL PRIVILEGES ON $DB.* TO '$USR'@'localhost';
GRANT ALL PRIVILEGES ON $DB.* TO '$USR'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL

# PostgreSQL: the first cluster of the installed version (created if there is none), started unless online.
ver=$(ls /usr/lib/postgresql | sort -V | tail -1)
pg_lsclusters -h | grep -q "^$ver " || pg_createcluster "$ver" main >/dev/null || exit 1
cl=$(pg_lsclusters -h | awk -v v="$ver" '$1==v {print $2; exit}')
pg_lsclusters -h | awk -v v="$ver" -v c="$cl" '$1==v && $2==c {print $4}' | grep -q online \
  || pg_ctlcluster "$ver" "$cl" start || exit 1
for i in $(seq 1 30); do su postgres -c "psql -tAc 'SELECT 1'" >/dev/null 2>&1 && break; sleep 1; done
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='$USR'\"" | grep -q 1 \
  || su postgres -c "psql -c \"CREATE ROLE $USR LOGIN PASSWORD '$PW'\"" >/dev/null || exit 1
su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='$DB'\"" | grep -q 1 \
  || su postgres -c "createdb -O $USR $DB" || exit 1

# Firebird: the Debian server (port 3050, started unless it answers), the database owned by SYSDBA
# (password in the package's SYSDBA.password) with user galvotor allowed to create tables and views.
fbdb=/var/lib/firebird/3.0/data/$DB.fdb
if ! (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null; then
  service firebird3.0 start >/dev/null || exit 1
fi
for i in $(seq 1 30); do (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null && break; sleep 1; done
( . /etc/firebird/3.0/SYSDBA.password
  if [ ! -f "$fbdb" ]; then
    echo "CREATE DATABASE 'localhost:$fbdb' USER '$ISC_USER' PASSWORD '$ISC_PASSWORD';" | isql-fb -q || exit 1
  fi
  isql-fb -q -user "$ISC_USER" -password "$ISC_PASSWORD" "localhost:$fbdb" <<SQL || exit 1
CREATE OR ALTER USER $USR PASSWORD '$PW';
GRANT CREATE TABLE TO USER $USR;
GRANT CREATE VIEW TO USER $USR;
SQL
) || exit 1

# FTP and SFTP for the profile tests: the local user galvotorftp (password galvotor) whose home is
# the root of both. vsftpd on 127.0.0.1:2121 (passive ports 40000-40100), OpenSSH on 127.0.0.1:2222;
# each is started unless its port answers. The tests read GALVOTOR_FTP and GALVOTOR_SFTP (host:port).
FTPUSER=galvotorftp
id "$FTPUSER" >/dev/null 2>&1 || useradd -m -s /bin/bash "$FTPUSER" || exit 1
echo "$FTPUSER:$PW" | chpasswd || exit 1
if ! (exec 3<>/dev/tcp/127.0.0.1/2121) 2>/dev/null; then
  mkdir -p /var/run/vsftpd/empty
  cat > /etc/vsftpd-galvotor.conf <<CONF
listen=YES
listen_ipv6=NO
listen_address=127.0.0.1
listen_port=2121
background=YES
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=40000
pasv_max_port=40100
seccomp_sandbox=NO
secure_chroot_dir=/var/run/vsftpd/empty
pam_service_name=vsftpd
CONF
  vsftpd /etc/vsftpd-galvotor.conf || exit 1
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/2222) 2>/dev/null; then
  mkdir -p /run/sshd
  ssh-keygen -A >/dev/null || exit 1
  /usr/sbin/sshd -p 2222 -o ListenAddress=127.0.0.1 -o PasswordAuthentication=yes || exit 1
fi
for port in 2121 2222; do
  for i in $(seq 1 30); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 1; done
done

# ODBC: the drivers' packages register themselves in /etc/odbcinst.ini; list them for the log.
odbcinst -q -d 2>/dev/null | tr '\n' ' '; echo
echo "services: MariaDB, PostgreSQL and Firebird up, database $DB; FTP on 2121, SFTP on 2222"
