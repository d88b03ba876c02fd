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
page=$(curl -s -d "first=$a&last=Lee&email=$a@x.org&password=pw" $site/Home/SaveData)
check "sign up shows the sign-in page" 'Sign in</h2>' "$page"
curl -s -d "first=$b&last=Lee&email=$b@x.org&password=pw" $site/Home/SaveData > /dev/null
page=$(curl -s -d "last=Lee&email=c$n@x.org&password=pw" $site/Home/SaveData)
check "sign up without first name shows its message" 'The first field is required' "$page"
check "email check: registered" true "$(curl -s "$site/Home/CheckUserName?UserName=$a@x.org")"
check "email check: unknown, nothing stored" false "$(curl -s "$site/Home/CheckUserName?UserName=c$n@x.org")"
page=$(curl -s -d "email=$a@x.org&password=pw" $site/Home/Signin)
check "the password is stored hashed" . "$(sqlite3 src/App_Data/Database1.db 'select password from User order by Id desc limit 1')" '^pw$'
check "sign in shows the profile" "<h2>$a Lee</h2>" "$page"
id=$(sed -n 's/.*name="User.Id" type="hidden" value="\([0-9]*\)".*/\1/p' <<<"$page" | head -1)
check "wrong password keeps the email" "value=\"$a@x.org\"" "$(curl -s -d "email=$a@x.org&password=no" $site/Home/Signin)"
check "empty sign in shows both messages" 'required.*must not Empty' "$(curl -s -d 'email=&password=' $site/Home/Signin)"

page=$(curl -s -F "User.email=$a@x.org" -F "picture=@$img;filename=p.gif" $site/Home/FileUpload)
check "upload shows the new picture" "<h2>$a Lee</h2>.*src=\"/images/[0-9a-f-]*\.gif\"" "$page"
pic=$(grep -o 'images/[^"]*' <<<"$page")
curl -s -F "User.email=$b@x.org" -F "picture=@$0;filename=p.gif" $site/Home/FileUpload > /dev/null
check "the picture is served, kept from another's of its name" "picture $n" "$(curl -s $site/$pic)"
page=$(curl -s -F "User.Id=$id" -F "textarea=hello $n" -F "image=@$img;filename=s$n.gif" $site/Home/Sharefile)
check "share shows text and image" "hello $n.*src=\"/images2/[0-9a-f-]*\.gif\"" "$page"
page=$(curl -s -F "User.Id=$id" -F "textarea=plain $n" $site/Home/Sharefile)
check "share without image" "plain $n" "$page"
share=$(tr -d '\n' <<<"$page" | grep -o "plain $n</p> *<p><a href=\"/Home/Delete/[0-9]*" | grep -o '[0-9]*$')
check "delete removes the share" "<h2>$a Lee</h2>.*hello $n" "$(curl -s $site/Home/Delete/$share)" "plain $n"
check "deleting it again: not found" '^404$' "$(curl -s -o /dev/null -w %{http_code} $site/Home/Delete/$share)"
check "a profile shows name and shares" "<h2>$a Lee</h2>.*hello $n" "$(curl -s $site/Home/MyMethod/$id)"
page=$(curl -s -d "User.Id=$id&q=$b" $site/Home/Search)
check "search finds a person" "<h2>$b Lee</h2>.*MyMethod/[0-9]*\">Open.*MyMethod/$id\"" "$page"
check "search for nobody shows one's own profile" "<h2>$a Lee</h2>.*hello $n" "$(curl -s -d "User.Id=$id&q=x$n" $site/Home/Search)"

rm -f $img
echo "$passed passed, $failed failed"
[ $failed = 0 ]
