#!/usr/bin/env bash
# Builds, starts a fresh stack on test ports (fresh database) with the test-only session module,
# runs the tests in tests/Erp.Tests against it, and stops the stack. Exits non-zero on any failure.
set -euo pipefail
cd "$(dirname "$0")"
export HTTP_PORT=${TEST_HTTP_PORT:-18080} FCGI_PORT=${TEST_FCGI_PORT:-19000} TDS_PORT=${TEST_TDS_PORT:-24330} PG_PORT=${TEST_PG_PORT:-25432}
export RUN_DIR=.run/test WEB_ROOT=.run/test/web
./run.sh stop 2>/dev/null || true
rm -rf .run/test
mkdir -p .run/test

# The test copy of the site: web/ as built, plus the session module in its bin and its Web.config
dotnet build Erp.csproj -nologo -v q
dotnet build tests/SessionModule/SessionModule.csproj -nologo -v q -o .run/test/module
cp -r web .run/test/web
cp .run/test/module/Erp.TestSession.dll .run/test/web/bin/
sed -i 's|</system.web>|  <httpModules><add name="TestSession" type="TestSessionModule, Erp.TestSession" /></httpModules>\n  </system.web>|' .run/test/web/Web.config

[ "${KEEP_STACK:-0}" = 1 ] || trap './run.sh stop' EXIT   # KEEP_STACK=1 leaves the test stack running
NO_BUILD=1 ./run.sh
ERP_URL="http://127.0.0.1:$HTTP_PORT" ERP_PG="Host=127.0.0.1;Port=$PG_PORT;Username=postgres;Database=erp" \
  dotnet test tests/Erp.Tests/Erp.Tests.csproj -nologo "$@"
