#!/usr/bin/env bash
# Builds the three parts and runs their tests on Debian 12, installing with apt-get what is missing.
set -euo pipefail
cd "$(dirname "$0")"

missing=""
for package in mono-complete libgdiplus; do
    dpkg -s "$package" > /dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

dotnet test tests
