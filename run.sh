#!/usr/bin/env bash
# Starts the Beldador ERP: PostgreSQL, the SQL Server stand-in, fastcgi-mono-server4 and nginx.
#   ./run.sh         install what is missing, build, start, print the URL
#   ./run.sh stop    stop what was started
# Ports: HTTP_PORT (8080), FCGI_PORT (9000), TDS_PORT (14330), PG_PORT (15432).
# RUN_DIR (.run) holds the database cluster, logs and pids; WEB_ROOT (web) is the site served.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
HTTP_PORT=${HTTP_PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
TDS_PORT=${TDS_PORT:-14330}
PG_PORT=${PG_PORT:-15432}
RUN_DIR=$(mkdir -p "${RUN_DIR:-.run}" && cd "${RUN_DIR:-.run}" && pwd)
WEB_ROOT=$(cd "${WEB_ROOT:-web}" && pwd)
PGBIN=/usr/lib/postgresql/15/bin

as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

stop_pid() {
  local f="$RUN_DIR/$1.pid"
  if [ -f "$f" ]; then kill "$(cat "$f")" 2>/dev/null || true; rm -f "$f"; fi
}

stop() {
  [ -f "$RUN_DIR/nginx.pid" ] && nginx -p "$RUN_DIR" -c "$RUN_DIR/nginx.conf" -s stop 2>/dev/null || true
  rm -f "$RUN_DIR/nginx.pid"
  stop_pid fastcgi
  stop_pid sqlserver
  [ -f "$RUN_DIR/pg/postmaster.pid" ] && as_pg "$PGBIN/pg_ctl" -D "$RUN_DIR/pg" -m fast stop >/dev/null || true
}

if [ "${1:-}" = stop ]; then stop; exit 0; fi

# Packages
missing=()
command -v mono >/dev/null || missing+=(mono-complete)
command -v fastcgi-mono-server4 >/dev/null || missing+=(mono-fastcgi-server4)
command -v nginx >/dev/null || missing+=(nginx)
[ -x "$PGBIN/postgres" ] || missing+=(postgresql-15)
fc-list 2>/dev/null | grep -i wenquanyi >/dev/null || missing+=(fonts-wqy-microhei)
if [ ${#missing[@]} -gt 0 ]; then
  SUDO=; [ "$(id -u)" = 0 ] || SUDO=sudo
  $SUDO apt-get update -qq
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq "${missing[@]}" >/dev/null
fi

# Build (NO_BUILD=1: the caller has built)
if [ "${NO_BUILD:-0}" != 1 ]; then dotnet build Erp.csproj -nologo -v q; fi
dotnet build stubs/SqlServer/SqlServer.csproj -c Release -nologo -v q

stop

# PostgreSQL: cluster under $RUN_DIR/pg, created and loaded on first start
if [ ! -f "$RUN_DIR/pg/PG_VERSION" ]; then
  mkdir -p "$RUN_DIR/pg"
  [ "$(id -u)" = 0 ] && chown postgres "$RUN_DIR" "$RUN_DIR/pg"
  as_pg "$PGBIN/initdb" -D "$RUN_DIR/pg" -U postgres -A trust -E UTF8 --locale=C.UTF-8 >/dev/null
  fresh=1
fi
as_pg "$PGBIN/pg_ctl" -D "$RUN_DIR/pg" -l "$RUN_DIR/pg.log" -w \
  -o "-p $PG_PORT -c listen_addresses=127.0.0.1 -c unix_socket_directories=''" start >/dev/null
if [ "${fresh:-0}" = 1 ]; then
  psql -q -h 127.0.0.1 -p "$PG_PORT" -U postgres -c "create database erp" >/dev/null
  for f in stubs/SqlServer/compat.sql db/schema.sql db/data.sql; do
    psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p "$PG_PORT" -U postgres -d erp -f "$f" >/dev/null
  done
fi

# SQL Server stand-in
nohup dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll --port "$TDS_PORT" --schema db/schema.sql \
  --pg "Host=127.0.0.1;Port=$PG_PORT;Username=postgres;Database=erp" >"$RUN_DIR/sqlserver.log" 2>&1 &
echo $! >"$RUN_DIR/sqlserver.pid"
for _ in $(seq 1 60); do (exec 3<>/dev/tcp/127.0.0.1/"$TDS_PORT") 2>/dev/null && break; sleep 1; done

# The site's connection string points at the stand-in's port
if ! grep -q "127.0.0.1,$TDS_PORT;" "$WEB_ROOT/Web.config"; then
  sed -i "s/127\.0\.0\.1,[0-9]*;/127.0.0.1,$TDS_PORT;/" "$WEB_ROOT/Web.config"
fi

# The database server (user postgres) writes the backups that Config/Back_Database.aspx lists
chmod a+rwx "$WEB_ROOT/Config/DBBAK"

# ASP.NET on Mono through FastCGI
nohup fastcgi-mono-server4 --applications=/:"$WEB_ROOT" --socket=tcp:127.0.0.1:"$FCGI_PORT" \
  >"$RUN_DIR/fastcgi.log" 2>&1 &
echo $! >"$RUN_DIR/fastcgi.pid"

cat >"$RUN_DIR/nginx.conf" <<EOF
worker_processes 1;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $RUN_DIR/nginx-tmp;
  fastcgi_temp_path $RUN_DIR/nginx-tmp;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$HTTP_PORT;
    root $WEB_ROOT;
    index Default.aspx;
    charset utf-8;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_index Default.aspx;
      fastcgi_read_timeout 300;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
EOF
mkdir -p "$RUN_DIR/nginx-tmp"
nginx -p "$RUN_DIR" -c "$RUN_DIR/nginx.conf" -e "$RUN_DIR/nginx.log"

# Wait for the first page
for _ in $(seq 1 120); do
  if curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$HTTP_PORT/Default.aspx" | grep -q 200; then
    echo "http://127.0.0.1:$HTTP_PORT/Default.aspx"
    exit 0
  fi
  sleep 1
done
echo "the site did not answer; see $RUN_DIR/*.log" >&2
exit 1
