#!/bin/sh
# Builds Alvelio and its tests, then runs them with mono under Xvfb.
cd "$(dirname "$0")" || exit 1
. scripts/env.sh
dotnet build tests/Alvelio.Tests/Alvelio.Tests.csproj -nologo -v q -clp:NoSummary || exit 1
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
# The tests keep their saved settings (Mono's registry, ~/.mono/registry) in a fresh home of their own, not in the user's.
TESTHOME=$(mktemp -d)
trap 'rm -rf "$TESTHOME"' EXIT
HOME="$TESTHOME" timeout 1500 mono "$RUNNER" tests/Alvelio.Tests/bin/Debug/Alvelio.Tests.dll -noshadow -parallel none "$@"
