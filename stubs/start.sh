#!/bin/bash
# Starts the stand-in host window on a working copy of the sample data, with the partner
# service stand-in and the SFTP server that the sample settings point at. Run as root, under a display.
set -e
cd "$(dirname "$0")/.."
DATA=${LOANEXPORT_DATA:-.run/data}
mkdir -p "$(dirname "$DATA")"
[ -d "$DATA" ] || cp -r stubs/SampleData "$DATA"
dotnet build -v q LoanExport.sln
bash stubs/start-sftp.sh
mono stubs/PartnerService/bin/Debug/net48/PartnerService.exe 8765 ddapi ddapi-pass "$DATA-partner" &
PARTNER=$!
trap 'kill $PARTNER' EXIT
MONO_IOMAP=all mono stubs/EncompassHost/bin/Debug/net48/EncompassHost.exe "$DATA" "$@"
