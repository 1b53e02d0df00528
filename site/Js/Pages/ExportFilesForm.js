// Seltefen/ExportFiles/ExportFilesForm.aspx: the export runs are listed by ExportFilesForm_Async.aspx?page=N,
// loaded in the hidden frame ifrListFiles; that page hands the list's HTML back through page_CallBack(html,
// page, pages, rows) ("error:..." for an error). RefreshPage reloads the page shown (the page's timer calls it),
// the pager's links (uc_Paginacao_Javascript) call FirstPage, PreviousPage, NextPage and LastPage.
var gExportPage = 1, gExportPages = 0;

function RefreshPage(pFirst) {
    if (pFirst) gExportPage = 1;
    document.getElementById("ifrListFiles").src = "ExportFilesForm_Async.aspx?page=" + gExportPage + "&t=" + new Date().getTime();
}

function page_CallBack(pHtml, pPage, pPages, pRows) {
    if (pHtml.indexOf("error:") == 0) {
        alert(pHtml.substring(6));
        return;
    }
    gExportPage = parseInt(pPage, 10);
    gExportPages = parseInt(pPages, 10);
    document.getElementById("divListFiles").innerHTML = pHtml;
    document.querySelector("[id$=lblPaginaAtual]").innerHTML = pPage + " / " + pPages;
    document.querySelector("[id$=lblTotalRegistros]").innerHTML = pRows;
}

function FirstPage() { gExportPage = 1; RefreshPage(false); }
function PreviousPage() { if (gExportPage > 1) gExportPage--; RefreshPage(false); }
function NextPage() { if (gExportPage < gExportPages) gExportPage++; RefreshPage(false); }
function LastPage() { gExportPage = Math.max(gExportPages, 1); RefreshPage(false); }

window.addEventListener("load", function () { RefreshPage(true); });
