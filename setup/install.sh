#!/usr/bin/env bash
# Puts on this machine what the installer would have: the LocalMachine values under
# software\zentetro (Mono's registry at $MONO_REGISTRY_PATH) and the optimise dictionary in
# CommonApplicationData (/usr/share under Mono); with chmcmd at hand, the help file too.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
registry=${MONO_REGISTRY_PATH:-/etc/mono/registry}
mkdir -p "$registry"
cp -r "$here/registry/." "$registry/"
cp "$here/EmailSMS_Optimise.xml" /usr/share/EmailSMS_Optimise.xml
# The help file, where DisplayHelp looks for it: ProgramFiles (empty under Mono) + \zentetro\EmailSMS.
if command -v chmcmd >/dev/null; then
	(cd "$here/help" && chmcmd EmailSMSV2help.hhp >/dev/null 2>&1)
	mkdir -p /zentetro/EmailSMS
	mv "$here/help/EmailSMSV2help.chm" /zentetro/EmailSMS/
fi
