#!/usr/bin/env bash
# Builds the native stand-ins of stubs/ into the root bin/ (each stand-in folder may hold a build.sh).
set -euo pipefail
cd "$(dirname "$0")"
for script in */build.sh; do
    [ -e "$script" ] && bash "$script"
done
