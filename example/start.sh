#!/bin/sh
# Builds BraleTra.dll, copies it into example/bin and serves the example with
# fastcgi-mono-server4 behind nginx on 127.0.0.1:$PORT (8080 by default).
# Stop both with: kill $(cat /tmp/braletra-example-$PORT/*.pid)
set -e
cd "$(dirname "$0")"
SITE="$(pwd)"
PORT="${PORT:-8080}"
FCGI_PORT="${FCGI_PORT:-9000}"
RUN=/tmp/braletra-example-$PORT
dotnet build ../src/BraleTra.csproj -c Release -o "$RUN/build" >/dev/null
mkdir -p bin "$RUN"
cp "$RUN/build/BraleTra.dll" bin/
# The client scripts, served beside the page for controls with CachedScript set.
cp ../src/Resources/*.js .
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    index Default.aspx;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_index Default.aspx;
    }
  }
}
CONF
fastcgi-mono-server4 --applications=/:"$SITE" --socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
nginx -c "$RUN/nginx.conf"
echo "http://127.0.0.1:$PORT/Default.aspx"
