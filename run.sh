#!/usr/bin/env bash
# Starts a program the way a user does, on the current X display:
#   ./run.sh osmso <command>      the launcher (send, outlook, broadcast, options, fullOptions,
#                                 activate, usage, help, manager)
#   ./run.sh outlook              the add-in in the Outlook stand-in, driven from the console
# It builds what is needed, puts setup/ in place and starts the gateway stand-in when it is not
# running (its log: stubs/gateway/gateway.log).
set -eu
cd "$(dirname "$0")"
export MONO_IOMAP=all MONO_HELP_VIEWER=xchm
dotnet build src/osmso/osmso.csproj -nologo -v q >/dev/null
dotnet build stubs/Outlook/Host/Host.csproj -nologo -v q >/dev/null
dotnet build stubs/gateway/Gateway.csproj -nologo -v q >/dev/null
setup/install.sh
if ! (exec 3<>/dev/tcp/127.0.0.1/8642) 2>/dev/null; then
	nohup mono stubs/gateway/bin/Debug/net48/Gateway.exe >stubs/gateway/gateway.log 2>&1 &
	sleep 1
fi
program=$1
shift
case "$program" in
	osmso) exec mono src/osmso/bin/Debug/net48/osmso.exe "$@" ;;
	outlook) exec mono stubs/Outlook/Host/bin/Debug/net48/OutlookHost.exe ;;
	*) echo "usage: ./run.sh osmso <command> | ./run.sh outlook" >&2; exit 2 ;;
esac
