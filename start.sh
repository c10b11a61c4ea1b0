#!/usr/bin/env bash
# Starts the shop on this machine: the database stand-in, Mono's FastCGI server and nginx, all on
# 127.0.0.1. Usage: ./start.sh [http_port] [db_port]   (defaults 8080 and 14330)
# RUN_DIR (default ./run) holds the database file, logs and nginx's files; the shop runs until
# this script is stopped (Ctrl+C or a signal), which stops everything it started.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
HTTP_PORT=${1:-8080}
DB_PORT=${2:-14330}
FCGI_PORT=${FCGI_PORT:-$((HTTP_PORT + 1))}
RUN_DIR=${RUN_DIR:-$ROOT/run}
mkdir -p "$RUN_DIR/nginx" "$RUN_DIR/paygateway"

dotnet build Shop.csproj -nologo -v q -clp:ErrorsOnly >&2
dotnet build stubs/SqlServerStandIn -c Release -nologo -v q -clp:ErrorsOnly >&2

pids=()
web_config_port=$(sed -n 's/.*Data Source=127\.0\.0\.1,\([0-9]*\);.*/\1/p' web/web.config)
cleanup() {
  trap - EXIT INT TERM
  for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done
  wait 2>/dev/null || true
  sed -i "s/Data Source=127\.0\.0\.1,[0-9]*;/Data Source=127.0.0.1,$web_config_port;/" web/web.config
}
trap cleanup EXIT INT TERM
sed -i "s/Data Source=127\.0\.0\.1,[0-9]*;/Data Source=127.0.0.1,$DB_PORT;/" web/web.config

# The database stand-in makes a fresh database from Database/Shop.sql when the file is absent.
dotnet stubs/SqlServerStandIn/bin/Release/net10.0/SqlServerStandIn.dll --port "$DB_PORT" \
  --db "$RUN_DIR/shop.db" --schema "$ROOT/Database/Shop.sql" >"$RUN_DIR/database.log" 2>&1 &
pids+=($!)
for _ in $(seq 1 150); do grep -q "listening" "$RUN_DIR/database.log" && break; sleep 0.2; done

export MONO_IOMAP=all
# Outgoing HTTP from the site goes through nginx, which answers for the payment gateway's notify check.
http_proxy=http://127.0.0.1:$HTTP_PORT/ fastcgi-mono-server4 /applications=/:"$ROOT/web/" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
  /logfile="$RUN_DIR/fastcgi.log" >"$RUN_DIR/fastcgi.out" 2>&1 &
pids+=($!)

cat > "$RUN_DIR/nginx/nginx.conf" <<CONF
daemon off;
worker_processes 1;
pid $RUN_DIR/nginx/nginx.pid;
error_log $RUN_DIR/nginx/error.log;
events { worker_connections 64; }
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_body_temp_path $RUN_DIR/nginx/body;
  fastcgi_temp_path $RUN_DIR/nginx/fastcgi;
  proxy_temp_path $RUN_DIR/nginx/proxy;
  uwsgi_temp_path $RUN_DIR/nginx/uwsgi;
  scgi_temp_path $RUN_DIR/nginx/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$HTTP_PORT;
    root $ROOT/web;
    index Default.aspx index.aspx;
    location ~* \.(aspx|ashx|asmx|axd)$ {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
    location ~* (\.(cs|config|asax|ascx|sql|db)$|/bin/) { deny all; }
  }
  server {
    listen 127.0.0.1:$HTTP_PORT;
    server_name notify.alipay.com;
    root $RUN_DIR/paygateway;
    include $ROOT/stubs/PayGateway/notify.conf;
  }
}
CONF
nginx -c "$RUN_DIR/nginx/nginx.conf" -e "$RUN_DIR/nginx/error.log" &
pids+=($!)

for _ in $(seq 1 100); do
  (exec 3<>/dev/tcp/127.0.0.1/"$HTTP_PORT") 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/"$FCGI_PORT") 2>/dev/null && break
  sleep 0.2
done
echo "The shop is running at http://127.0.0.1:$HTTP_PORT/"
wait -n "${pids[@]}"
