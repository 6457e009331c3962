#!/bin/sh
# Builds every project of Robotics.slnx and runs the tests with the stand-in controller
# (FTP 21, Telnet 23, SSH/SFTP 22 on 127.0.0.1) serving a fresh sandbox; the controller stops afterwards.
set -e
cd "$(dirname "$0")/../.."
CTL=$(mktemp -d)
/usr/bin/python3 stubs/controller/controller.py --sandbox "$CTL/sandbox" >"$CTL/log" 2>&1 &
CTLPID=$!
trap 'kill $CTLPID 2>/dev/null; wait $CTLPID; rm -rf "$CTL"' EXIT
i=0
until grep -q 'controller ready' "$CTL/log"; do
    i=$((i + 1))
    if [ $i -gt 100 ] || ! kill -0 $CTLPID 2>/dev/null; then cat "$CTL/log"; exit 1; fi
    sleep 0.1
done
dotnet build Robotics.slnx
MONO_IOMAP=all xvfb-run -a dotnet test Robotics.slnx --no-build
