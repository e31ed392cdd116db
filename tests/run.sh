#!/usr/bin/env bash
# Builds everything, starts the SQL Server stand-in with sql/CustomFields.sql on a free loopback
# port, runs the tests against it and stops it again, also when they fail.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build CustomFields.slnx
log=$(mktemp)
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll sql/CustomFields.sql 0 > "$log" &
pid=$!
trap 'kill $pid; rm -f "$log"' EXIT
until grep -q listening "$log"; do kill -0 $pid; sleep 0.2; done
export CUSTOMFIELDS_CONNECTION="Server=127.0.0.1,$(grep -o '[0-9]*$' "$log");User ID=sa;Password=stub"
dotnet test tests/CustomFields.Tests.csproj --no-build
