#!/usr/bin/env bash
# Starts the administration site on 127.0.0.1 and prints its address:
#   builds build/WebAdmin into site/bin (and the sign-in stand-in stubs/SignIn, and build/Services, the
#   program the POS fiscal export and GarvaRo pages start), starts MariaDB with
#   the schema (db/start), Mono's System.Web through fastcgi-mono-server4 for site/, and nginx with
#   build/nginx/nginx.conf on 127.0.0.1:${MERCURY_WEB_PORT:-8088}. Pid and log files go to run/.
# ./start.sh            build and (re)start
# ./start.sh --no-build (re)start only
# ./start.sh stop       stop nginx and fastcgi-mono-server4 (the database keeps running)
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
RUN="$ROOT/run"
SITE="$ROOT/site"
PORT="${MERCURY_WEB_PORT:-8088}"
SOCK="$RUN/fastcgi.sock"
# A Unix socket path must stay under 108 bytes.
if [ ${#SOCK} -gt 100 ]; then SOCK="/tmp/mercury-web-$PORT.sock"; fi
URL="http://127.0.0.1:$PORT/"
export MONO_IOMAP=all

stop() {
  if [ -f "$RUN/nginx.pid" ] && kill -0 "$(cat "$RUN/nginx.pid")" 2>/dev/null; then
    nginx -p "$RUN/" -c "$RUN/nginx.conf" -e "$RUN/nginx-error.log" -s stop 2>/dev/null \
      || kill "$(cat "$RUN/nginx.pid")"
  fi
  if [ -f "$RUN/fastcgi.pid" ] && kill -0 "$(cat "$RUN/fastcgi.pid")" 2>/dev/null; then
    kill "$(cat "$RUN/fastcgi.pid")"
    for _ in $(seq 1 20); do kill -0 "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || break; sleep 0.25; done
  fi
  rm -f "$RUN/nginx.pid" "$RUN/fastcgi.pid" "$SOCK"
  if [ -f "$RUN/mrc.pid" ] && kill -0 "$(cat "$RUN/mrc.pid")" 2>/dev/null; then kill "$(cat "$RUN/mrc.pid")"; fi
  rm -f "$RUN/mrc.pid"
}

if [ "${1:-}" = "stop" ]; then stop; echo "site stopped"; exit 0; fi

cd "$ROOT"
if [ "${1:-}" != "--no-build" ]; then
  dotnet build build/WebAdmin/WebAdmin.csproj -nologo -v:q
  dotnet build stubs/SignIn/SignIn.csproj -nologo -v:q
  dotnet build stubs/MRCReportServer/MRCReportServer.csproj -nologo -v:q
  dotnet build build/Services/Services.csproj -nologo -v:q
fi
# The site stops first: its open transactions would keep db/start from reloading a changed schema.
stop
db/start

mkdir -p "$RUN/tmp" "$SITE/Js/jquery/js"
# The MRC report service's stand-in, at the address of the site's MRCWebService setting.
(exec setsid mono stubs/MRCReportServer/bin/Debug/MRCReportServer.exe site/Web.config >"$RUN/mrc.log" 2>&1) &
echo $! >"$RUN/mrc.pid"
# The GarvaRo program's settings, which frmExecuteGarvaRo edits, and LowManual's upload folder.
mkdir -p "$SITE/App_Data/GarvaRo" "$SITE/App_Data/POSFiscal/Upload"
[ -f "$SITE/App_Data/GarvaRo/GarvaRo.config" ] || cp config/GarvaRo.config "$SITE/App_Data/GarvaRo/"
# jQuery, which BasePage adds to every page, is Debian's libjs-jquery (a symbolic link would be served cut short).
cp /usr/share/javascript/jquery/jquery.min.js "$SITE/Js/jquery/js/jquery.js"
sed -e "s#@PORT@#$PORT#g" -e "s#@SOCKET@#$SOCK#g" -e "s#@RUN@#$RUN#g" -e "s#@SITE@#$SITE#g" \
  build/nginx/nginx.conf >"$RUN/nginx.conf"

# fastcgi-mono-server4 runs in site/, so the settings' relative paths resolve there.
(cd "$SITE" && exec setsid fastcgi-mono-server4 --applications="/:$SITE" --socket=unix --filename="$SOCK" \
  --logfile="$RUN/fastcgi.log" --loglevels=Standard >"$RUN/fastcgi.out" 2>&1) &
echo $! >"$RUN/fastcgi.pid"
for _ in $(seq 1 40); do [ -S "$SOCK" ] && break; sleep 0.25; done
[ -S "$SOCK" ] || { cat "$RUN/fastcgi.out" "$RUN/fastcgi.log" 2>/dev/null; echo "fastcgi-mono-server4 did not start" >&2; exit 1; }

# Run as root, nginx's workers would be "nobody" and could not open the socket: keep them as us.
USERDIRECTIVE=""
if [ "$(id -u)" = 0 ]; then USERDIRECTIVE="user root root;"; fi
nginx -p "$RUN/" -c "$RUN/nginx.conf" -e "$RUN/nginx-error.log" ${USERDIRECTIVE:+-g "$USERDIRECTIVE"}

# The first request starts the application (and compiles the views): wait for it.
for _ in $(seq 1 120); do
  code="$(curl -s -o /dev/null -w '%{http_code}' "${URL}LoginRedirect.aspx" || true)"
  case "$code" in 000|502|503|504) sleep 0.5 ;; *) break ;; esac
done

echo "Mercury WebAdmin running at $URL (logs in run/; stop with ./start.sh stop)"
if [ -f stubs/SignIn/bin/Debug/SignIn.exe ]; then
  echo "Sign in as the administrator (ADMIN / admin):"
  echo "  $(mono stubs/SignIn/bin/Debug/SignIn.exe ADMIN admin "${MERCURY_START_PAGE:-Seltefen/Default.aspx}" "$URL")"
fi
