#!/bin/sh
# Starts the backend replacement (stubs/Backend on 127.0.0.1:8650, where the app's
# 002_WelriRex/Resources/BackendSettings.json points), waits until it answers, runs the app in the
# Player (stubs/Player) on a fresh device (new PlayerPrefs and data folder) with the user's actions
# from the file given (default: stubs/Player/example.txt), then stops the backend.
set -e
actions=$(realpath "${1:-$(dirname "$0")/example.txt}")
cd "$(dirname "$0")/../.."
out=$(mktemp -d)
trap 'kill $backend 2>/dev/null; rm -rf "$out"' EXIT
dotnet build stubs/Backend -o "$out/backend" -nologo -v q >/dev/null
dotnet build stubs/Player -o "$out/player" -nologo -v q >/dev/null
"$out/backend/Backend" >"$out/backend.log" 2>&1 &
backend=$!
until curl -s -o /dev/null http://127.0.0.1:8650/; do
    kill -0 $backend 2>/dev/null || { cat "$out/backend.log"; exit 1; }
    sleep 0.2
done
UNITY_DATA_ROOT="$out/device" "$out/player/Player" "$actions"
