#!/usr/bin/env bash
# Part of the generator's stand-in: builds modemlines.c and runs the command given (the program
# or its tests) with it preloaded, so that the stand-in's pseudo-terminal opens as a serial port.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$here/obj"
gcc -shared -fPIC -o "$here/obj/libmodemlines.so" "$here/modemlines.c" -ldl
export LD_PRELOAD="$here/obj/libmodemlines.so"
exec "$@"
