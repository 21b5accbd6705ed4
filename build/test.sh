#!/usr/bin/env bash
# Builds the solution and runs every test project under Mono; ends with "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
make -s -C native || exit 1
dotnet build All.sln -nologo -v:q -clp:NoSummary || exit 1
db/create.sh >/dev/null && config/install.sh >/dev/null || exit 1
source tests/UAView.Tests/printer.sh  # the file-backed default printer of the print test
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
pass=0; fail=0
for dll in tests/*/bin/Debug/*.Tests.dll; do
  out=$(xvfb-run -a mono "$runner" "$dll" -noshadow -parallel none 2>&1); echo "$out"
  line=$(echo "$out" | grep -E '^\s*=== TEST EXECUTION SUMMARY ===' -A3 | grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' | head -1)
  if [ -z "$line" ]; then fail=$((fail+1)); continue; fi
  t=$(echo "$line" | sed -E 's/Total: ([0-9]+).*/\1/'); e=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
  f=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/'); s=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
  pass=$((pass+t-f-s)); fail=$((fail+f+e))
done
echo "$pass passed, $fail failed"
[ "$fail" -eq 0 ]
