#!/usr/bin/env bash
# Installs what the build needs on a Debian machine (as root), then builds the game, its content
# and the tests, and runs the tests in a virtual display with a null sound driver.
set -euo pipefail
cd "$(dirname "$0")"
if [ "$(id -u)" = 0 ]; then
  if ! dpkg -s xvfb xauth libminizip1 fonts-dejavu-core >/dev/null 2>&1; then
    apt-get update -q && apt-get install -y -q xvfb xauth libminizip1 fonts-dejavu-core
  fi
  # The content builder's model importer opens libdl.so, which Debian 12 ships only as libdl.so.2.
  libdl=$(ldconfig -p | awk '/libdl\.so\.2 .*x86-64/ && !l {l = $NF} END {print l}')
  [ -e "${libdl%.2}" ] || ln -s "$libdl" "${libdl%.2}"
fi
export ALSOFT_DRIVERS=null
xvfb-run -a dotnet test tests/HexChessBoard.Tests
