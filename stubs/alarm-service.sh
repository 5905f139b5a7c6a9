#!/usr/bin/env bash
# Stand-in for the alarm service, which owns the named events that LaunchRestart, SignalStandby and
# SignalActivate set. It creates the three events as FIFOs Restart, Standby and Activate in
# $SPECTER_EVENTS (/tmp when unset), the form stubs/kernel32stub.c opens, prints each signal that
# arrives, and removes the events when it stops (Ctrl-C or SIGTERM).
folder=${SPECTER_EVENTS:-/tmp}
mkdir -p "$folder"
names=(Restart Standby Activate)
cleanup() {
    for name in "${names[@]}"; do rm -f "$folder/$name"; done
    kill $(jobs -p) 2>/dev/null
    exit 0
}
trap cleanup INT TERM
for name in "${names[@]}"; do
    rm -f "$folder/$name"
    mkfifo "$folder/$name"
    # Opened for reading and writing, so the event stays open between two signals.
    ( exec 3<>"$folder/$name"; while read -r _ <&3; do echo "signal: $name"; done ) &
done
echo "alarm service stand-in: events ready in $folder"
wait
