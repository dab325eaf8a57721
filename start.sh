#!/usr/bin/env bash
# Builds the chart page and serves the web root SvgChart at
# http://127.0.0.1:$PORT/ChartPage.aspx (PORT defaults to 8080): mono-fastcgi-server4 on
# 127.0.0.1:$FASTCGI_PORT (default PORT+1) behind nginx, in the foreground until stopped.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-$((PORT + 1))}
dotnet build SvgChart/SvgChart.csproj
run=$(mktemp -d)
sed -e "s|@USER@|$(id -un)|" -e "s|@RUN@|$run|g" -e "s|@PORT@|$PORT|" -e "s|@ROOT@|$PWD/SvgChart|" \
	-e "s|@FASTCGI_PORT@|$FASTCGI_PORT|" nginx.conf > "$run/nginx.conf"
fastcgi-mono-server4 /applications=/:"$PWD/SvgChart" /socket=tcp:127.0.0.1:$FASTCGI_PORT &
fastcgi=$!
nginx -c "$run/nginx.conf" &
web=$!
# Stopping this script stops both servers.
trap 'kill $fastcgi $web 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 143' TERM INT
wait -n
