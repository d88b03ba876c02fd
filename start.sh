#!/usr/bin/env bash
# Builds the site and serves it at http://127.0.0.1:8080/: nginx in front of Mono's FastCGI server.
# Runs in the foreground; stopping it stops both.
set -e
cd "$(dirname "$0")"
dotnet build src -nologo -v q -clp:ErrorsOnly
[ -f src/App_Data/Database1.db ] || sqlite3 src/App_Data/Database1.db < src/App_Data/Database1.sql
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off; pid nginx.pid; error_log stderr;
events {}
http {
    access_log off;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:8080;
        location /App_Data/ { return 404; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
trap 'kill $! 2>/dev/null; rm -rf "$run"' EXIT
nginx -p "$run" -c "$run/nginx.conf"
