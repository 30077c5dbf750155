#!/usr/bin/env bash
# Builds the module and runs it under the 32-bit Mono that tools/mono32.sh sets up:
#   ./run.sh test              the tests
#   ./run.sh example ARGS...   the example
set -euo pipefail
cd "$(dirname "$0")"
bash tools/mono32.sh
case "${1:-}" in
  test)
    dotnet build tests/Module1.Tests.csproj -nologo -v q
    packages=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
    tools/mono32.sh "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
      tests/bin/Debug/net48/Module1.Tests.dll -parallel none -noappdomain
    ;;
  example)
    shift
    dotnet build example/Example.csproj -nologo -v q >/dev/null
    tools/mono32.sh example/bin/Debug/net48/Example.exe "$@"
    ;;
  *) echo "usage: $0 test | example ARGS..." >&2; exit 2 ;;
esac
