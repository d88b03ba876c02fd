#!/usr/bin/env bash
# Builds and starts the site with start.sh, checks each job with curl, stops the site.
cd "$(dirname "$0")/.."
site=http://127.0.0.1:8080
setsid bash start.sh > tests/site.log 2>&1 &
trap "kill -- -$! 2>/dev/null" EXIT
for i in $(seq 180); do curl -sf -o /dev/null $site/ && break; sleep 1; done
passed=0 failed=0
check() { # name, pattern the page must hold, page, text it must not hold
    local page=${3//$'\n'/}
    if grep -q -- "$2" <<<"$page" && ! { [ "$4" ] && grep -q -- "$4" <<<"$page"; }
    then passed=$((passed + 1)); echo "ok   $1"; else failed=$((failed + 1)); echo "FAIL $1"; fi
}
n=$RANDOM$RANDOM a=Ann$n b=Bob$n
img=$(mktemp); echo "picture $n" > $img

check "GET / shows the sign-in form" 'action="/Home/Signin"' "$(curl -s $site/)"

rm -f $img
echo "$passed passed, $failed failed"
[ $failed = 0 ]
