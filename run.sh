#!/bin/bash
# Builds the stand-ins, creates the database when it is missing, and serves the site on 127.0.0.1:$PORT until stopped.
set -e
cd "$(dirname "$0")"
SITE=$PWD/src/VB_To_CSharp/source/Project
PORT=${PORT:-8080}
TMP=$(mktemp -d)
mkdir -p "$SITE/bin"
mcs -target:library -out:"$SITE/bin/Telerik.Web.UI.dll" -r:System.Web -r:System.Drawing stubs/Telerik.Web.UI/*.cs
mcs -target:library -out:"$SITE/bin/LicenseKeyCheck.dll" stubs/LicenseKeyCheck.cs
[ -f "$SITE/App_Data/Passwordstate.db" ] || sqlite3 "$SITE/App_Data/Passwordstate.db" < "$SITE/App_Data/Passwordstate.sql"
sed -e "s|@PORT@|$PORT|" -e "s|@ROOT@|$SITE|" -e "s|@TMP@|$TMP|g" stubs/nginx.conf > "$TMP/nginx.conf"
fastcgi-mono-server4 /applications=/:"$SITE" /socket=unix:"$TMP/mono.sock" &
trap 'kill $! 2>/dev/null; rm -rf "$TMP"' EXIT
nginx -c "$TMP/nginx.conf"
