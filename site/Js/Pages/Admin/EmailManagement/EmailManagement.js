// Seltefen/EmailManagement/EmailManagement.aspx: a row's box calls ReviewCheckAll(checked, header box id).
// A row unticked unticks the header's "all" box, so that Send and Inactivate act on the ticked rows only
// and not on every mail of the filter.
function ReviewCheckAll(pChecked, pCheckAllId) {
    if (!pChecked)
        document.getElementById(pCheckAllId).checked = false;
}
