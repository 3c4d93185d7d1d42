#!/usr/bin/env bash
# Sustituto de IIS con la aplicación Remoting.1.Server : nginx en 127.0.0.1:8081 delante de fastcgi-mono-server4.
# Uso : stubs/servidor.sh start | stop
set -e
aqui=$(cd "$(dirname "$0")" && pwd)
sitio=$aqui/Remoting.1.Server
run=/tmp/remoting.1.server
case "$1" in
start)
	for p in "$aqui/../Objects/Remoting.1.Objects.csproj" "$aqui/X.Remoting.Sinks/X.Remoting.Sinks.csproj"; do
		dotnet build -nologo -v q "$p" -o "$sitio/bin" >/dev/null
	done
	mkdir -p "$run/tmp"
	fastcgi-mono-server4 /applications=/Remoting.1.Server:"$sitio" /socket=tcp:127.0.0.1:9081 >"$run/fastcgi.log" 2>&1 &
	echo $! >"$run/fastcgi.pid"
	nginx -p "$aqui/" -c "$aqui/nginx.conf"
	for i in $(seq 60); do
		curl -sf -o /dev/null http://127.0.0.1:8081/Remoting.1.Server/ObjetoRemoto.asmx && exit 0
		sleep 1
	done
	echo "El servidor no responde : $run/fastcgi.log" >&2; exit 1 ;;
stop)
	for f in "$run/nginx.pid" "$run/fastcgi.pid"; do
		[ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null; rm -f "$f"
	done ;;
esac
