#!/usr/bin/env bash
# Installs what is missing (Debian packages as root, npm packages), builds everything and runs
# every test: the library's xunit tests, then the page's tests through the real host.
set -e
cd "$(dirname "$0")"
missing=""
for package in mono-complete mono-fastcgi-server4 nginx libgdiplus fonts-liberation chromium; do
	dpkg -s $package >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $missing
fi
(cd tests/e2e && npm ci --no-audit --no-fund)
dotnet build
dotnet test --no-build
node --test --test-concurrency=1 tests/e2e/
