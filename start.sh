#!/usr/bin/env bash
# Builds, starts the web stand-in from stubs/ on a loopback port and opens the program through it.
# The stand-in stops when the program exits. PORT picks another port (default 8642).
set -e
cd "$(dirname "$0")"
port=${PORT:-8642}
dotnet build DirectoryListingtoFile.slnx -v q -nologo
mono stubs/WebStandIn/bin/Debug/net48/WebStandIn.exe "$port" &
standin=$!
trap 'kill $standin' EXIT
sleep 1
MONO_IOMAP=all http_proxy=http://127.0.0.1:$port mono DirectoryListingtoFile/bin/Debug/net48/DirectoryListingtoFile.exe
