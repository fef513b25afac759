#!/usr/bin/env bash
# Puts on this machine what the installer would have: the LocalMachine values under
# software\zentetro (Mono's registry at $MONO_REGISTRY_PATH) and the optimise dictionary in
# CommonApplicationData (/usr/share under Mono).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
registry=${MONO_REGISTRY_PATH:-/etc/mono/registry}
mkdir -p "$registry"
cp -r "$here/registry/." "$registry/"
cp "$here/EmailSMS_Optimise.xml" /usr/share/EmailSMS_Optimise.xml
