#!/bin/sh
# The POS fiscal export program that ExportFilesForm starts (site setting PathServiceExportPOSFiscal)
# with "START" "END" "TP_ID": the Services job PosFiscalExport, run from the checkout root.
cd "$(dirname "$0")/../.." || exit 1
MONO_IOMAP=all exec mono build/Services/bin/Debug/Services.exe PosFiscalExport "$@"
