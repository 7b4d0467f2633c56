#!/usr/bin/env bash
# Serves a copy of the built site through nginx and Mono's FastCGI host, and checks the advert page.
cd "$(dirname "$0")"
site=$(mktemp -d)
cp -r bin Content Default.aspx "$site"
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 & fastcgi=$!
nginx -p "$site" -c "$PWD/nginx.conf" & web=$!
trap 'kill $fastcgi $web; rm -rf "$site"' EXIT
url=http://127.0.0.1:8080/
for i in $(seq 60); do curl -sf $url >/dev/null && break; sleep 1; done
passed=0 failed=0
check() { if [ "$2" = "$3" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1: got '$2'"; fi; }

names=$(for i in $(seq 24); do echo $(curl -s $url); done | sort -u | tr '\n' ' ')
check "random pick over the folder" "$names" "advertise1.jpg advertise2.jpg "

mkdir "$site"/Content/Images/Advertise/en && mv "$site"/Content/Images/Advertise/advertise2.jpg "$_"
echo '<configuration><appSettings><add key="DefaultCulture" value="en"/></appSettings></configuration>' > "$site"/Web.config
sleep 10
check "culture folder" "$(curl -s $url)" "advertise2.jpg"

rm "$site"/Content/Images/Advertise/en/*
check "empty folder" "$(curl -s $url)" "advertise1.jpg"

error=$(csharp -r:bin/RenneDor.Dornevik.dll -e 'new RenneDor.Dornevik.Advertise.AdvertiseProvider().ProvideAdImage();' 2>&1 | grep -o 'Current httpcontext is null')
check "outside a web request" "$error" "Current httpcontext is null"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
