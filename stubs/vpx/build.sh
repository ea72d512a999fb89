#!/bin/bash
# Builds the libvpxcpp.dylib stand-in (webmwriter.c) against Debian's libavformat.
# Usage: build.sh [output-dir]   (default: this script's folder)
set -e
here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
out="${1:-$here}"
mkdir -p "$out"
gcc -shared -fPIC -O2 -fvisibility=hidden "$here/webmwriter.c" \
    $(pkg-config --cflags --libs libavformat libavcodec libavutil) \
    -o "$out/libvpxcpp.dylib"
