#!/bin/sh
# Starts the backend replacement (stubs/Backend on 127.0.0.1:8650, where the app's
# Resources/BackendSettings.json points), waits until it answers, runs the app in the
# Player (stubs/Player) on a fresh device (new PlayerPrefs and data folder) with the user's actions
# from the file given (default: stubs/Player/example.txt; - for standard input) and the launch intent's extras given after it
# as name=value, then stops the backend. The device's data folder (where `screen` writes pictures) is kept.
set -e
actions="${1:-$(dirname "$0")/example.txt}"
[ "$actions" = - ] || actions=$(realpath "$actions")
[ $# -gt 0 ] && shift
cd "$(dirname "$0")/../.."
out=$(mktemp -d)
device=$(mktemp -d)
trap 'kill $backend 2>/dev/null; rm -rf "$out"' EXIT
dotnet build stubs/Backend -o "$out/backend" -nologo -v q >/dev/null
dotnet build stubs/Player -o "$out/player" -nologo -v q >/dev/null
"$out/backend/Backend" >"$out/backend.log" 2>&1 &
backend=$!
until curl -s -o /dev/null http://127.0.0.1:8650/; do
    kill -0 $backend 2>/dev/null || { cat "$out/backend.log"; exit 1; }
    sleep 0.2
done
echo "the device's data folder: $device"
UNITY_DATA_ROOT="$device" "$out/player/Player" "$actions" "$@"
