#!/bin/sh
# The GarvaRo program that frmExecuteGarvaRo starts (site setting FolderExeServiceGarvaRo) with
# "now web": the Services job GarvaRo, run from the checkout root.
cd "$(dirname "$0")/../.." || exit 1
MONO_IOMAP=all exec mono build/Services/bin/Debug/Services.exe GarvaRo "$@"
