#!/usr/bin/env bash
# bash run.sh test: installs what this machine lacks, builds, and runs the tests.
# bash run.sh start: installs what this machine lacks, builds the site web/ and serves it on loopback
# until it is stopped: fastcgi-mono-server4 behind nginx, at http://127.0.0.1:$PORT (8080 when unset).
set -euo pipefail
cd "$(dirname "$0")"

# Installs the Debian packages that are not there yet.
need() {
  if ! dpkg -s "$@" >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends "$@"
  fi
}

# mono-devel brings the Mono runtime and the facades that net48 tests need under Mono.
need mono-devel libmono-system-web4.0-cil libmono-sqlite4.0-cil

case "${1:-}" in
  test)
    dotnet test tests
    ;;
  start)
    need mono-fastcgi-server4 nginx-light sqlite3
    site="$PWD/web"
    run="$site/run"
    dotnet build src -c Release -o "$site/bin"
    mkdir -p "$site/App_Data" "$run"
    if [ ! -f "$site/App_Data/UID02179A.db" ]; then
      cat stubs/Ixlelin.Framework.sql src/UID02179A.sql | sqlite3 "$site/App_Data/UID02179A.db"
    fi
    fastcgi="127.0.0.1:${FASTCGI_PORT:-9000}"
    cat > "$run/nginx.conf" <<CONF
daemon off; pid nginx.pid; error_log error.log; events {}
http { access_log off; client_body_temp_path .; fastcgi_temp_path .;
  server { listen 127.0.0.1:${PORT:-8080}; root $site;
    location / { include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass $fastcgi; } } }
CONF
    fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:"$fastcgi" &
    trap 'kill $! 2>/dev/null' EXIT
    nginx -p "$run" -c nginx.conf
    ;;
  *)
    echo "usage: bash run.sh test|start" >&2
    exit 2
    ;;
esac
