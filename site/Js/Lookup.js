// Lookups (pages with HasLookup, the uc_Search control): the search link opens Seltefen/SearchPopup.aspx in
// a window of its own (popupWindow), and the pop-up hands the chosen row back through LoadItemSelected.

// Called by SearchPopup.aspx on its opener: runs the control's function pFunctionName
// (LoadItemSelected_<control id>) with the chosen id, description and short description.
function LoadItemSelected(pFunctionName, pId, pDescription, pDescShort) {
    window[pFunctionName](pId, pDescription, pDescShort);
}

// jQuery('#link').popupWindow({ height, width, centerBrowser }): the link opens its href in a new window of
// that size (centred on the browser when centerBrowser is 1) instead of in this one.
jQuery.fn.popupWindow = function (pOptions) {
    return this.click(function () {
        var lFeatures = 'height=' + pOptions.height + ',width=' + pOptions.width + ',resizable=yes,scrollbars=yes';
        if (pOptions.centerBrowser == 1)
            lFeatures += ',left=' + (window.screenX + (window.outerWidth - pOptions.width) / 2) +
                         ',top=' + (window.screenY + (window.outerHeight - pOptions.height) / 2);
        window.open(this.href, 'SearchPopup', lFeatures);
        return false;
    });
};
