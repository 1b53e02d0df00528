// Input helpers of the pages that add jquery/js/js_FEntrada.js (e.g. Seltefen/Admin/Clearing/
// LineIntegrationDTTollForm.aspx).

// onKeyPress="return(ApenasTeclasNumericas())": lets through digits, the decimal comma or point and the
// control keys, and nothing else.
function ApenasTeclasNumericas() {
    var lKey = window.event.which || window.event.keyCode;
    return lKey < 32 || (lKey >= 48 && lKey <= 57) || lKey == 44 || lKey == 46;
}

// Called when the page has loaded (AddJavaScriptBodyOnLoad("LoadPageSettings();")); the fields' key
// filters come with the page itself, so there is nothing more to set up.
function LoadPageSettings() {
}
