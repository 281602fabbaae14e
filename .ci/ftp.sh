#!/usr/bin/env bash
# Installs Debian's python3-pyftpdlib, the FTP server that the export job's upload test starts on 127.0.0.1
# (with Debian's /usr/bin/python3: a python3 earlier on PATH may not see Debian's packages).
set -euo pipefail
if ! /usr/bin/python3 -c 'import pyftpdlib' 2>/dev/null; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq python3-pyftpdlib >/dev/null
fi
