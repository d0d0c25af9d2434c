#!/usr/bin/env bash
# Installs what is missing (Debian's Mono, Xvfb, libgdiplus), builds the solution and runs every test under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
need=""
for p in mono-devel xvfb xauth libgdiplus; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
dotnet build ExcelDesigner.sln -c Release -nologo -v q
export MONO_IOMAP=all
xvfb-run -a mono tests/bin/Release/net48/xunit.console.exe tests/bin/Release/net48/Tests.dll -noshadow -parallel none "$@"
