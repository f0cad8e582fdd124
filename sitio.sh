#!/usr/bin/env bash
# Starts or stops the site: fastcgi-mono-server4 on 127.0.0.1:$OBVEDEX_PUERTO_FCGI behind nginx on
# 127.0.0.1:$OBVEDEX_PUERTO.  Usage: ./sitio.sh start | stop
set -eu
raiz=$(cd "$(dirname "$0")" && pwd)
sitio="$raiz/src/ObveDex"
puerto=${OBVEDEX_PUERTO:-8080}
puerto_fcgi=${OBVEDEX_PUERTO_FCGI:-9000}
run="/tmp/obvedex/$puerto"

detener() {
  for p in nginx mono; do
    [ -f "$run/$p.pid" ] && kill "$(cat "$run/$p.pid")" 2>/dev/null || true
    rm -f "$run/$p.pid"
  done
}

case "${1:-}" in
start)
  detener
  mkdir -p "$run" /tmp/obvedex/correo
  cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
  access_log off;
  client_body_temp_path $run;
  fastcgi_temp_path $run;
  proxy_temp_path $run;
  uwsgi_temp_path $run;
  scgi_temp_path $run;
  server {
    listen 127.0.0.1:$puerto;
    root $sitio;
    rewrite ^/\$ /Index.aspx last;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$puerto_fcgi;
    }
  }
}
CONF
  MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$sitio" /socket=tcp:127.0.0.1:"$puerto_fcgi" \
    > "$run/mono.log" 2>&1 &
  echo $! > "$run/mono.pid"
  nginx -c "$run/nginx.conf" -p "$run"
  for _ in $(seq 120); do
    curl -s -o /dev/null -f "http://127.0.0.1:$puerto/somos.aspx" && { echo "ObveDex: http://127.0.0.1:$puerto/"; exit 0; }
    sleep 1
  done
  echo "ObveDex did not answer; see $run/mono.log" >&2
  exit 1
  ;;
stop)
  detener
  ;;
*)
  echo "usage: $0 start|stop" >&2
  exit 2
  ;;
esac
