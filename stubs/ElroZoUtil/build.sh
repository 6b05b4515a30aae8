#!/usr/bin/env bash
# Builds the ElroZoUtil stand-in into the root bin/, where SyveNor.exe.config's dllmap finds it.
# Its soname lets a copy loaded by its full path answer the dllmap's bare name (the tests load it
# so, because xunit runs a shadow copy of SyveNor.exe from a folder without the library).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
out="$here/../../bin"
mkdir -p "$out"
gcc -shared -fPIC -O2 -Wall -Wl,-soname,libElroZoUtil.so -o "$out/libElroZoUtil.so" "$here/ElroZoUtil.c"
