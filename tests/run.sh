#!/usr/bin/env bash
# Builds pstopdf, then runs it as a user does in a fresh folder beside a copy of stubs/gswin32c.exe.
set -u
cd "$(dirname "$0")/.."
dotnet build -c Release -v q -nologo || exit 1
exe=$PWD/bin/Release/net48/pstopdf.exe
dir=$(mktemp -d); trap 'rm -rf "$dir"' EXIT
cp stubs/gswin32c.exe "$dir" && cd "$dir" || exit 1
printf '%%!PS\n/Helvetica findfont 20 scalefont setfont\n72 720 moveto (One) show showpage\n72 720 moveto (Two) show showpage\n' > 'two pages.ps'
pass=0 fail=0
check() { if "$@"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $*"; fi; }
# $1: the output's name, $2: the input's name as passed. Checks a PDF 1.4 file of two A4 pages.
converts() {
  MONO_IOMAP=all mono "$exe" "$2" "$1" && head -c 8 "$1" | grep -q '^%PDF-1\.4' &&
    [ "$(grep -ao '/MediaBox \[0 0 595 842\]' "$1" | wc -l)" -eq 2 ]
}
# Under a culture whose separators are not / and :, the log's stamp still reads yyyy/MM/dd HH:mm:ss.
LC_ALL=de_DE.UTF-8 check converts 'out one.pdf' 'two pages.ps'
check grep -qE '^[0-9]{4}/[0-9]{2}/[0-9]{2} [0-9]{2}:[0-9]{2}:[0-9]{2} pstopdf \[0\] .*-sOutputFile="out one\.pdf" "two pages\.ps"$' <(head -n 1 log/PS-PDF.txt)
check converts 'out two.pdf' '"two pages.ps"'
echo "$pass passed, $fail failed"
[ "$fail" -eq 0 ]
