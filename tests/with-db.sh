#!/usr/bin/env bash
# tests/with-db.sh CMD...: starts a throwaway MariaDB, loads the library's schema.sql, exports the ODBC
# connection string as CLSSQL_ODBC, runs CMD, stops the server and exits with CMD's code.
set -eu
top=$(cd "$(dirname "$0")/.." && pwd)
if ! dpkg -s mariadb-server odbc-mariadb unixodbc >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server odbc-mariadb unixodbc
fi
tmp=$(mktemp -d)
chmod 755 "$tmp"
data=$tmp/data
sock=$data/mariadbd.sock
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
cleanup()
{
    [ -f "$data/mariadbd.pid" ] && kill "$(cat "$data/mariadbd.pid")" && wait || true
    rm -rf "$tmp"
}
trap cleanup EXIT
mariadb-install-db --no-defaults --user=mysql --datadir="$data" --skip-test-db >"$tmp/install.log" 2>&1 \
    || { cat "$tmp/install.log"; exit 1; }
mariadbd --no-defaults --user=mysql --datadir="$data" --socket="$sock" --pid-file="$data/mariadbd.pid" \
    --bind-address=127.0.0.1 --port="$port" --log-error="$data/mariadbd.err" &
for i in $(seq 60); do
    mariadb-admin --no-defaults --socket="$sock" -uroot ping >/dev/null 2>&1 && break
    sleep 0.5
done
mariadb-admin --no-defaults --socket="$sock" -uroot ping >/dev/null 2>&1 \
    || { echo "with-db.sh: MariaDB did not answer" >&2; cat "$data/mariadbd.err" >&2; exit 1; }
mariadb --no-defaults --socket="$sock" -uroot -e "create database clssql; create user 'clssql'@'127.0.0.1' identified by 'clssql'; grant all on clssql.* to 'clssql'@'127.0.0.1';"
mariadb --no-defaults --socket="$sock" -uroot clssql < "$top/src/ClsSQLForWeb/ClsSQLForWeb/schema.sql"
export CLSSQL_ODBC="Driver={MariaDB Unicode};Server=127.0.0.1;Port=$port;Database=clssql;User=clssql;Password=clssql;"
set +e
"$@"
exit $?
