// Seltefen/POSSys/Pos_Device_Form.aspx calls SetPageSettings('#') and SetDatepickers() when it loads,
// before its messages. Its tabs stand one under another in the view, so no tab is picked, and its dates
// are typed into text boxes as the server reads them, so no picker is set.
function SetPageSettings(pSelectedTab) {
}

function SetDatepickers() {
}
