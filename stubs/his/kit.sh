#!/bin/sh
# Stands in for the HIS client kit in the EMR's folder on a ward PC: the HIS downloader ftp.exe with
# its ini files ftp_zyys.exe and ftp_bqxt.exe, the PowerBuilder runtime files it is copied with
# (pbvm80.dll, pbdwe80.dll, libjcc.dll: blank placeholders here), HIS/orderin.exe, and the Windows
# programs the screens start (cmd.exe, net.exe, IEXPLORE.EXE), all copies of HisStandIn; the
# order-entry programs zyys.exe and bqgl.exe lie in ftproot/, where ftp.exe fetches them from.
# Usage: kit.sh BUILD_OUTPUT_DIR KIT_DIR   (copies the app's build output into KIT_DIR too)
set -e
[ $# -eq 2 ] || { echo "usage: $0 BUILD_OUTPUT_DIR KIT_DIR" >&2; exit 2; }
HERE=$(cd "$(dirname "$0")" && pwd)
STANDIN=$HERE/HisStandIn/bin/Release/net48/HisStandIn.exe
[ -f "$STANDIN" ] || dotnet build -c Release "$HERE/HisStandIn/HisStandIn.csproj" >&2

mkdir -p "$2"
KIT=$(cd "$2" && pwd)
cp -R "$1"/. "$KIT"/
# frmGetHisOrder and frmGetHisNurseOrder lay out zyys/ and bqxt/ only when missing.
rm -rf "$KIT/zyys" "$KIT/bqxt"

for name in ftp.exe cmd.exe net.exe IEXPLORE.EXE; do
    cp "$STANDIN" "$KIT/$name"
done
mkdir -p "$KIT/HIS" "$KIT/ftproot"
cp "$STANDIN" "$KIT/HIS/orderin.exe"
cp "$STANDIN" "$KIT/ftproot/zyys.exe"
cp "$STANDIN" "$KIT/ftproot/bqgl.exe"
# With UseShellExecute = false, Mono runs a managed .exe found on PATH only if it has the exec bit.
chmod +x "$KIT/cmd.exe" "$KIT/net.exe"

# ftp.ini (copied from these): dir=<folder to fetch from>, file=<file to fetch into the current folder>.
printf 'dir=%s\nfile=zyys.exe\n' "$KIT/ftproot" > "$KIT/ftp_zyys.exe"
printf 'dir=%s\nfile=bqgl.exe\n' "$KIT/ftproot" > "$KIT/ftp_bqxt.exe"

for name in pbvm80.dll pbdwe80.dll libjcc.dll; do
    : > "$KIT/$name"
done
