#!/usr/bin/env bash
# Builds the library, puts it into site/bin and serves site/ on http://127.0.0.1:8080/ with
# fastcgi-mono-server4 behind nginx. Pid and log files go to $RUN_DIR (default /tmp/site-run).
set -e
cd "$(dirname "$0")"
command -v fastcgi-mono-server4 >/dev/null && command -v nginx >/dev/null ||
    { apt-get update && apt-get install -y mono-complete mono-fastcgi-server4 nginx-light; }
dotnet build SolneLia.Web.Site.csproj
mkdir -p site/bin
cp bin/Debug/net48/SolneLia.Web.Site.dll /usr/lib/mono/4.5/Mono.Data.Sqlite.dll site/bin/
RUN_DIR=${RUN_DIR:-/tmp/site-run}
mkdir -p "$RUN_DIR"
sed "s#@SITE_DIR@#$PWD/site#g; s#@RUN_DIR@#$RUN_DIR#g" site/nginx.conf > "$RUN_DIR/nginx.conf"
fastcgi-mono-server4 /applications=/:"$PWD/site/" /socket=tcp:127.0.0.1:9000 &
trap 'kill $!' EXIT
nginx -c "$RUN_DIR/nginx.conf"
