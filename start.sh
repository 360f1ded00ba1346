#!/bin/bash
# Starts one screen of the EMR client by its class name, as the EMR main program opens it:
#   ./start.sh frmMrStatus
set -e
[ $# -eq 1 ] || { echo "usage: $0 SCREEN_CLASS_NAME" >&2; exit 2; }
cd "$(dirname "$0")"
bash stubs/up.sh
cd kit
export LANG=zh_CN.UTF-8 MONO_IOMAP=all PATH="$PWD:$PATH"
exec mono ELBEREX.Emr.exe "$1"
