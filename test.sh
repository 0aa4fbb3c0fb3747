#!/bin/sh
# Builds Alvelio and its tests, then runs them with mono under Xvfb.
cd "$(dirname "$0")" || exit 1
. scripts/env.sh
dotnet build tests/Alvelio.Tests/Alvelio.Tests.csproj -nologo -v q -clp:NoSummary || exit 1
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
timeout 1500 mono "$RUNNER" tests/Alvelio.Tests/bin/Debug/Alvelio.Tests.dll -noshadow -parallel none "$@"
