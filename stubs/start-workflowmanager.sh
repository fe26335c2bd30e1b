#!/usr/bin/env bash
# Stands in for the host practice program's start of the Workflow Manager: builds what is missing, starts the
# SQL Server stand-in on a fresh demo database (unless one already listens on the port) and runs
# WorkflowManager.exe with the nine arguments the host passes. Usage: stubs/start-workflowmanager.sh [STARTMESSAGE]
# e.g. stubs/start-workflowmanager.sh "WORKFLOW|OPEN_FILE|F0001". Env: SQL_PORT (default 14330).
set -e
cd "$(dirname "$0")/.."

PORT="${SQL_PORT:-14330}"
SERVER_DLL=stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll
APP_EXE=002_WorkflowManager/bin/Debug/net48/WorkflowManager.exe

[ -f "$SERVER_DLL" ] || dotnet build stubs/SqlServer/SqlServer.csproj
[ -f "$APP_EXE" ] || dotnet build 002_WorkflowManager/WorkflowManager.csproj

if ! (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then
    DIR="$(mktemp -d)"
    dotnet "$SERVER_DLL" --port "$PORT" --db "$DIR/workflow.db" \
        --script 002_WorkflowManager/sql/schema.sql --script stubs/SqlServer/host.sql --script stubs/SqlServer/demo.sql \
        >"$DIR/server.log" 2>&1 &
    SERVER_PID=$!
    trap 'kill $SERVER_PID 2>/dev/null' EXIT
    until grep -q "listening on" "$DIR/server.log"; do
        if ! kill -0 $SERVER_PID 2>/dev/null; then
            cat "$DIR/server.log" >&2
            exit 1
        fi
        sleep 0.2
    done
    echo "SQL stand-in on 127.0.0.1,$PORT (database $DIR/workflow.db, log $DIR/server.log)"
fi

RUN=()
[ -n "$DISPLAY" ] || RUN=(xvfb-run -a)
MONO_IOMAP=all "${RUN[@]}" mono "$APP_EXE" dradevo 2.1.4.8 0 "127.0.0.1,$PORT" DEMO sa ADMIN "" "$1"
