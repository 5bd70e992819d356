#!/usr/bin/env bash
# Builds the program and the tests, then runs the tests under Mono inside a virtual X display.
# The runner is copied beside the tests, so that the program's exe folder (its settings folder on
# a first start) is the test output folder.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/CLaunch2.Tests/CLaunch2.Tests.csproj -c Release
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48"
cd tests/CLaunch2.Tests/bin/Release/net48
cp "$runner"/* .
MONO_IOMAP=all LD_LIBRARY_PATH="$PWD" xvfb-run -a -s "-screen 0 1280x800x24" mono xunit.console.exe CLaunch2.Tests.dll -noappdomain "$@"
