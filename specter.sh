#!/usr/bin/env bash
# Builds, starts, stops and tests the phone book web service (see README.md).
#   ./specter.sh build          build the three parts and the kernel32 stand-in
#   ./specter.sh start [port]   build, lay out the run folder and serve it on 127.0.0.1:port (8080)
#   ./specter.sh stop           stop the service started from the run folder
#   ./specter.sh test           build, start a service in run-test/, run all tests, stop it
# SPECTER_RUN names the run folder (run/ in the checkout when unset).
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=${SPECTER_RUN:-$ROOT/run}

build() {
    dotnet build "$ROOT/ASP/App_global.asax.csproj" -c Release -nologo -v q
}

layout() {
    local site=$RUN/site out=$ROOT/ASP/bin/Release/net48
    mkdir -p "$RUN/logs" "$RUN/events" "$RUN/tmp"
    rm -rf "$site"
    cp -r "$ROOT/ASP/site" "$site"
    cp "$out"/*.dll "$site/bin/"
    gcc -shared -fPIC -o "$site/bin/libkernel32stub.so" "$ROOT/stubs/kernel32stub.c"
    [ -f "$RUN/Specter.ini" ] || sed -e "s|@RUN@|$RUN|g" -e "s|@ROOT@|$ROOT|g" "$ROOT/Specter/Specter.ini" > "$RUN/Specter.ini"
    [ -f "$RUN/Specter.db" ] || sqlite3 "$RUN/Specter.db" < "$ROOT/Specter/SpecterDB.sql"
}

start() {
    local port=${1:-8080} fcgi=$(( ${1:-8080} + 1 ))
    build
    layout
    cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/logs/nginx-error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN/tmp/body;
    fastcgi_temp_path $RUN/tmp/fastcgi;
    proxy_temp_path $RUN/tmp/proxy;
    uwsgi_temp_path $RUN/tmp/uwsgi;
    scgi_temp_path $RUN/tmp/scgi;
    server {
        listen 127.0.0.1:$port;
        server_name 127.0.0.1;
        root $RUN/site;
        location / {
            fastcgi_pass 127.0.0.1:$fcgi;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
    SPECTER_EVENTS=$RUN/events LD_LIBRARY_PATH=$RUN/site/bin nohup fastcgi-mono-server4 \
        /applications=/:"$RUN/site/" /socket=tcp:127.0.0.1:$fcgi > "$RUN/logs/fastcgi.log" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"
    nginx -c "$RUN/nginx.conf" -p "$RUN"
    # The first request writes the connection string and restarts the application: wait for the
    # answer after that restart too.
    if answers $port && sleep 3 && answers $port; then
        echo "serving http://127.0.0.1:$port/SpecterWS.asmx from $RUN"
    else
        echo "the service did not answer; see $RUN/logs" >&2
        return 1
    fi
}

answers() {
    for _ in $(seq 60); do
        curl -sf -o /dev/null "http://127.0.0.1:$1/SpecterWS.asmx" && return 0
        sleep 1
    done
    return 1
}

stop() {
    [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
    [ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
    rm -f "$RUN/nginx.pid" "$RUN/fastcgi.pid"
}

tests() {
    local port=8391 packages
    packages=$(dotnet nuget locals global-packages -l | sed "s/^global-packages: //")
    RUN=$ROOT/run-test
    rm -rf "$RUN"
    dotnet build "$ROOT/Specter.Tests/Specter.Tests.csproj" -c Release -nologo -v q
    trap stop EXIT
    start $port
    SPECTER_URL=http://127.0.0.1:$port SPECTER_RUN=$RUN SPECTER_ROOT=$ROOT \
        mono "$packages/nunit.consolerunner/3.16.3/tools/nunit3-console.exe" --noresult \
        "$ROOT/Specter.Tests/bin/Release/net48/Specter.Tests.dll"
}

case "${1:-}" in
    build) build ;;
    start) start "${2:-8080}" ;;
    stop) stop ;;
    test) tests ;;
    *) sed -n '2,7p' "$0"; exit 2 ;;
esac
