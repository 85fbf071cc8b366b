#!/usr/bin/env bash
# bash run.sh test: installs what this machine lacks, builds, and runs the tests.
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
  *)
    echo "usage: bash run.sh test" >&2
    exit 2
    ;;
esac
