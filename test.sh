#!/usr/bin/env bash
# Builds every layer in Mercury.sln and runs its tests under Mono (the database is started first).
set -eo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
if [ -x db/start ]; then db/start; fi
if [ -x build/sftp/start ]; then build/sftp/start; fi
mkdir -p run
dotnet build Mercury.sln
# One test class at a time: Mono 6.8 now and then dies (SIGSEGV) running xunit classes in parallel.
dotnet test Mercury.sln --no-build -m:1 -- xUnit.ParallelizeTestCollections=false 2>&1 | tee run/test.log
awk '/^(Passed|Failed)!/ { for (i = 1; i <= NF; i++) { if ($i == "Failed:") f += $(i+1); if ($i == "Passed:") p += $(i+1) } }
     END { printf "%d passed, %d failed\n", p, f }' run/test.log
