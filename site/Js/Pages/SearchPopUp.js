// Search pop-ups (pages that add Pages/SearchPopUp.js): the opener opens one with popUpSearchList, and
// the pop-up's select button hands the chosen row back with SelectValue.

// Opens the pop-up page pUrl (relative to the opener) in the window named pName.
function popUpSearchList(pUrl, pName) {
    window.open(pUrl, pName, 'height=500,width=700,status=no,location=no,menubar=no,toolbar=no,resizable=yes,scrollbars=yes');
}

// Writes the chosen row into the opener: pId into the field pFieldId, pText into the field(s) pFieldText
// (several ids joined by '|'), then closes the pop-up. The id field's blur handler, where the opener has one
// (uc_UserSearch looks the description up from it), runs as when the user leaves the field. Returns false,
// so the select button does not post the pop-up back.
function SelectValue(pId, pText, pFieldId, pFieldText) {
    var lDocument = window.opener.document;
    var lIdField = lDocument.getElementById(pFieldId);
    var lTextFields = pFieldText.split('|');

    lIdField.value = pId;
    for (var i = 0; i < lTextFields.length; i++)
        lDocument.getElementById(lTextFields[i]).value = pText;
    lIdField.dispatchEvent(new Event('blur'));

    window.close();
    return false;
}
