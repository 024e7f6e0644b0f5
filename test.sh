#!/usr/bin/env bash
# Installs the Azure stand-ins (npm), builds everything and runs all tests.
set -euo pipefail
cd "$(dirname "$0")"
npm ci --prefix stubs/azure --no-audit --no-fund
dotnet test DravaRex.slnx
