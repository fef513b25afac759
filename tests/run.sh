#!/usr/bin/env bash
# Builds the library and the tests, then runs the tests under Xvfb with a fresh home and registry.
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -nologo -v q
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48)/xunit.console.exe
scratch=$(mktemp -d)
export HOME=$scratch MONO_REGISTRY_PATH=$scratch/registry MONO_IOMAP=all
setup/install.sh
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Zentetro.Tests.dll -noshadow -appdomains required
