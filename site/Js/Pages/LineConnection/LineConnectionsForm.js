// Seltefen/LineConnection/LineSectionsForm.aspx (which adds this script and calls SetPageSettings): the
// search icons open the search pop-ups (Pages/SearchPopUp.js), which write the chosen id and description
// back into the section's operator and line fields (or the destination's); the clear icons empty them.

function SetPageSettings(pRowEditLdId) {
    // Controls by the end of their client id (they sit in the master's content place holder).
    function Field(pId) { return document.querySelector('[id$="_' + pId + '"]'); }
    function Provider(pHidden) { return Field(pHidden).value == '' ? -1 : Field(pHidden).value; }
    function OnClick(pImage, pAction) { var lImage = Field(pImage); if (lImage) lImage.onclick = pAction; }
    function Clear() { for (var i = 0; i < arguments.length; i++) Field(arguments[i]).value = ''; }

    OnClick('imgTranspProviderSearch', function () {
        popUpSearchList('TransportProviderSearchPopUp.aspx?ParentFieldId=' + Field('hidTranspProviderId').id +
            '&ParentFieldText=' + Field('txtTranspProvider').id, 'TransportProviderSearchPopUp');
    });
    OnClick('imgLineDetailsSearch', function () {
        popUpSearchList('LineDetailsSearchPopUp.aspx?ParentFieldId=' + Field('hidLineDetailsId').id +
            '&ParentFieldText=' + Field('txtLine').id + '&TranspProviderId=' + Provider('hidTranspProviderId') +
            '&ParentTransportProviderFieldId=' + Field('hidTranspProviderId').id +
            '&ParentTransportProviderFieldDesc=' + Field('txtTranspProvider').id, 'LineDetailsSearchPopUp');
    });
    OnClick('imgTranspProviderClear', function () { Clear('hidTranspProviderId', 'txtTranspProvider', 'hidLineDetailsId', 'txtLine'); });
    OnClick('imgLineClear', function () { Clear('hidLineDetailsId', 'txtLine'); });

    OnClick('imgTranspProviderDestSearch', function () {
        popUpSearchList('TransportProviderSearchPopUp.aspx?ParentFieldId=' + Field('hidTranspProviderDestId').id +
            '&ParentFieldText=' + Field('txtTranspProviderDest').id, 'TransportProviderSearchPopUp');
    });
    OnClick('imgLineDetailsDestSearch', function () {
        popUpSearchList('LineDetailsSearchPopUp.aspx?ParentFieldId=' + Field('hidLineDetailsDestId').id +
            '&ParentFieldText=' + Field('txtLineDest').id + '&TranspProviderId=' + Provider('hidTranspProviderDestId'),
            'LineDetailsSearchPopUp');
    });
    OnClick('imgTranspProviderDestClear', function () { Clear('hidTranspProviderDestId', 'txtTranspProviderDest', 'hidLineDetailsDestId', 'txtLineDest'); });
    OnClick('imgLineDetailsDestClear', function () { Clear('hidLineDetailsDestId', 'txtLineDest'); });

    // The validation points and the connection fares belong to a saved section.
    var lSaved = document.querySelector(pRowEditLdId).value != '';
    Field('pValidationPoint').style.display = lSaved ? '' : 'none';
    Field('Fieldset1').style.display = lSaved ? '' : 'none';
}
