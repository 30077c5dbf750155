#!/usr/bin/env bash
# Sets up Debian's 32-bit Mono in .mono32/ when it is missing,
# then runs the given .exe under it: tools/mono32.sh program.exe [args...]
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
dir="$root/.mono32"
case "$(dpkg --print-architecture)" in
  amd64) arch=i386 ;;
  arm64) arch=armhf ;;
  *) arch=$(dpkg --print-architecture) ;;
esac
if [ ! -x "$dir/usr/bin/mono-sgen" ]; then
  if ! dpkg --print-foreign-architectures | grep -qx "$arch"; then dpkg --add-architecture "$arch"; fi
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-runtime mono-devel \
    "libc6:$arch" "zlib1g:$arch" "libgssapi-krb5-2:$arch" >/dev/null
  tmp=$(mktemp -d)
  (cd "$tmp" && apt-get download -qq "mono-runtime-sgen:$arch" "mono-runtime-common:$arch")
  mkdir -p "$dir"
  for deb in "$tmp"/*.deb; do dpkg -x "$deb" "$dir"; done
  rm -rf "$tmp"
  sed "s|\$mono_libdir|$dir/usr/lib|g" "$dir/etc/mono/config" > "$dir/config"
fi
[ $# -eq 0 ] && exit 0
# A crash reports at once instead of waiting on a debugger.
export MONO_DEBUG=no-gdb-backtrace
exec "$dir/usr/bin/mono-sgen" --config "$dir/config" "$@"
