#!/bin/bash
# Builds RunQuery, starts a throwaway PostgreSQL on 127.0.0.1 and runs each job of RunQuery.exe under Mono.
set -u
cd "$(dirname "$0")/.."
dotnet build src/RunQuery/RunQuery.csproj -nologo -v q || exit 1
exe=src/RunQuery/bin/Debug/net48/RunQuery.exe
passed=0 failed=0
check() { # NAME EXPECTED ACTUAL
    if [ "$2" = "$3" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); printf 'FAIL %s:\n%s\n' "$1" "$3"; fi; }

for b in /usr/lib/postgresql/*/bin; do PATH=$PATH:$b; done
as=; [ "$(id -u)" = 0 ] && as="runuser -u postgres --"
db=$(mktemp -d); chmod 777 "$db"
$as initdb -D "$db/data" -U postgres -A trust >/dev/null
$as pg_ctl -D "$db/data" -o "-h 127.0.0.1 -p 54329 -k $db" -l "$db/log" -w start >/dev/null
trap '$as pg_ctl -D "$db/data" -m fast stop >/dev/null; rm -rf "$db"' EXIT
run() { mono "$exe" -s "Npgsql.NpgsqlFactory, Npgsql" "Host=127.0.0.1;Port=54329;Username=postgres" "$@"; }

out=$(mono "$exe" x y)
check usage "RunQuery.exe -s PROVIDER CONNECTION_STRING QUERY" "$(head -1 <<< "$out")"
xvfb-run -a timeout 8 mono "$exe" -a
check "-a box still up" 124 $?
check "-s two queries" $'a\tb\tc\n1\t\tx\n\nn\n1\n2' "$(run "SELECT 1 AS a, NULL AS b, 'x' AS c" "SELECT generate_series(1, 2) AS n")"
out=$(run "SELECT * FROM missing_table")
check "-s error" "args: |42P01: relation \"missing_table\" does not exist" "$(head -1 <<< "$out")|$(grep -m1 -o '42P01.*' <<< "$out")"

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
