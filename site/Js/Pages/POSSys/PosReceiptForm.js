// Seltefen/POSSys/Pos_Receipt_Form.aspx calls SetPageSettings('#hidRowEditLdId') when it loads, before
// its messages. Its lines and terminals tabs stand one under another in the view, so no tab is picked.
function SetPageSettings(pSelectedTab) {
}
