#!/usr/bin/env bash
# Builds the user32 stand-in into the root bin/, where TalvoTo.dll.config's dllmap finds it.
# The mono_* calls stay unresolved here: they bind to the mono process that loads the library.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
out="$here/../../bin"
mkdir -p "$out"
gcc -shared -fPIC -O2 -Wall -I/usr/include/mono-2.0 -o "$out/libuser32stub.so" "$here/user32stub.c"
