# Sourced by start.sh and test.sh. Starts, when they are not running yet, what PrinterGuard needs on
# this machine: CUPS with one cups-pdf queue (InkjetPDF; a printed page lands as a PDF in ~/PDF), and
# the vendor server stand-in (stubs/VendorServer) on 127.0.0.1:$PG_VENDOR_PORT, logging each request
# to /tmp/pg-vendor-stand-in.log. Exports http_proxy, which points the program's requests to the
# vendor at the stand-in, and MONO_IOMAP=all for the program's '\' paths.
pg_root="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
PG_VENDOR_PORT="${PG_VENDOR_PORT:-18080}"

if ! lpstat -r 2>/dev/null | grep -q "is running"; then
    cupsd
    for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.2; done
fi
lpstat -p InkjetPDF >/dev/null 2>&1 || lpadmin -p InkjetPDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E 2>/dev/null

if ! (exec 3<>"/dev/tcp/127.0.0.1/$PG_VENDOR_PORT") 2>/dev/null; then
    dotnet build "$pg_root/stubs/VendorServer" -c Release -o "$pg_root/stubs/VendorServer/bin/out" --nologo -v q
    nohup dotnet "$pg_root/stubs/VendorServer/bin/out/VendorServer.dll" "$PG_VENDOR_PORT" >/tmp/pg-vendor-stand-in.log 2>&1 &
    for i in $(seq 100); do (exec 3<>"/dev/tcp/127.0.0.1/$PG_VENDOR_PORT") 2>/dev/null && break; sleep 0.2; done
fi

export http_proxy="http://127.0.0.1:$PG_VENDOR_PORT" MONO_IOMAP=all
