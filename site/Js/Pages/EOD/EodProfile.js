// The EOD profile form (Seltefen/Admin/EOD/frmEodProfileForm.aspx) and its validator pop-ups: moving the
// selected items between two list boxes, and handing a pop-up's chosen items back to the form's row.
function MoveItems(pFrom, pTo) {
    var lFrom = document.getElementById(pFrom), lTo = document.getElementById(pTo);
    for (var i = lFrom.options.length - 1; i >= 0; i--) if (lFrom.options[i].selected) { lFrom.options[i].selected = false; lTo.appendChild(lFrom.options[i]); }
}

// Calls the opener's pSetter (SetValidCond, SetValidAction) with the pop-up's row (hidRow), the items of its
// lstIns as "id;id" and their texts as "-text<br/>-text", as frmEodProfileForm_Async.aspx shows them, and
// closes the pop-up.
function ReturnChoice(pSetter) {
    var lIns = document.querySelector('[id$="lstIns"]'), lIds = [], lTexts = [];
    for (var i = 0; i < lIns.options.length; i++) { lIds.push(lIns.options[i].value); lTexts.push('-' + lIns.options[i].text); }
    window.opener[pSetter](document.querySelector('[id$="hidRow"]').value, lIds.join(';'), lTexts.join('<br/>'));
    window.close();
    return false;
}
