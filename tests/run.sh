#!/usr/bin/env bash
# Builds the program and the tests, then runs the tests under Mono inside a virtual X display.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/CLaunch2.Tests/CLaunch2.Tests.csproj -c Release
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
cd tests/CLaunch2.Tests/bin/Release/net48
MONO_IOMAP=all xvfb-run -a mono "$runner" CLaunch2.Tests.dll -noappdomain
