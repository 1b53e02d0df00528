<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmEodProfileForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidLoadTableApp" runat="server" />
<input type="hidden" id="hidProfileId" runat="server" />
<input type="hidden" id="hidIdApps" runat="server" />
<input type="hidden" id="hidIdAppXValid" runat="server" />
<input type="hidden" id="hidHtmlTable" runat="server" />
<input type="hidden" id="hidHtmlTableList" runat="server" />
<input type="hidden" id="hidIdsLstIns" runat="server" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litCode" runat="server" Text="Code" /> <asp:TextBox ID="txtCode" runat="server" ReadOnly="true" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litDescription" runat="server" Text="Description" /> <asp:TextBox ID="txtDescription" runat="server" />
</fieldset>
<table id="tblAplicacao" runat="server">
<tr id="trHeadApplication" runat="server">
<th><asp:Literal ID="litHeadApplication" runat="server" Text="Application" /></th>
<th><asp:Literal ID="litHeadConditionValidator" runat="server" Text="Validator conditions" /></th>
<th><asp:Literal ID="litHeadActionValidator" runat="server" Text="Validator actions" /></th>
<th><asp:Literal ID="litHeadGeneralUsageRule_Fare" runat="server" Text="Fare rule" /></th>
<th><asp:Literal ID="litHeadGeneralUsageRule_Integration" runat="server" Text="Integration rule" /></th>
<th><input type="button" value="+" onclick="AddApplication()" /></th>
</tr>
</table>
<asp:Literal ID="litGeneralParameters" runat="server" Text="General parameters" />
<asp:Literal ID="litTimout" runat="server" Text="Timeout" /> <asp:TextBox ID="txtTimeout" runat="server" /> <asp:Literal ID="litSecond" runat="server" Text="s" />
<asp:Literal ID="litCompany" runat="server" Text="Operators" />
<asp:Panel ID="pnlList" runat="server">
<table id="TablesList" runat="server"><tr>
<td><asp:Literal ID="litAvailable" runat="server" Text="Available" /><br /><asp:ListBox ID="lstAll" runat="server" SelectionMode="Multiple" /></td>
<td><input type="button" value="&gt;" onclick="MoveItems('<%= lstAll.ClientID %>', '<%= lstIns.ClientID %>')" /><br /><input type="button" value="&lt;" onclick="MoveItems('<%= lstIns.ClientID %>', '<%= lstAll.ClientID %>')" /></td>
<td><asp:Literal ID="litSelected" runat="server" Text="Selected" /><br /><asp:ListBox ID="lstIns" runat="server" SelectionMode="Multiple" /></td>
</tr></table>
</asp:Panel>
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" OnClientClick="return SaveApplications();" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<script type="text/javascript" src="<%= ResolveUrl("~/Js/Pages/EOD/EodProfile.js") %>"></script>
<script type="text/javascript">
// The applications table: rows come from frmEodProfileForm_Async.aspx (Function 0 new row, 1 a row's values,
// 2 the profile's rows, 3 inactivates a row's link); the validator and rule pop-ups hand their choice back to
// SetValidCond/SetValidAction/SetRule; the save posts the rows in hidIdApps/hidIdAppXValid and the operators in
// hidIdsLstIns.
function El(pId) { return document.getElementById(pId); }
function GetAsync(pQuery, pDone) {
    var lRequest = new XMLHttpRequest();
    lRequest.open('GET', 'frmEodProfileForm_Async.aspx?' + pQuery + '&_=' + new Date().getTime(), true);
    lRequest.onload = function () {
        if (lRequest.responseText.indexOf('ERROR: ') == 0) alert(lRequest.responseText); else pDone(lRequest.responseText);
    };
    lRequest.send();
}
function AppRows() {
    var lRows = [], lAll = El('<%= tblAplicacao.ClientID %>').rows;
    for (var i = 0; i < lAll.length; i++) { var m = /^trTemplate(\d+)$/.exec(lAll[i].id); if (m) lRows.push(parseInt(m[1], 10)); }
    return lRows;
}
function AddRows(pHtml) { El('<%= tblAplicacao.ClientID %>').insertAdjacentHTML('beforeend', pHtml); }
function AddApplication() {
    var lRows = AppRows();
    GetAsync('Function=0&Row=' + (lRows.length > 0 ? Math.max.apply(null, lRows) + 1 : 1), AddRows);
}
function SelctedApplication(pRow) {
    GetAsync('Function=1&Row=' + pRow + '&AppIss=' + encodeURIComponent(El('ddlApp' + pRow).value) + '&ProfileXApp=' + El('hidIdProfileXApp' + pRow).value,
        function (pHtml) { El('trTemplate' + pRow).innerHTML = pHtml; });
}
function RemoveApplication(pLink) {
    var lTr = pLink.parentNode.parentNode, lRow = lTr.id.replace('trTemplate', ''), lId = El('hidIdProfileXApp' + lRow).value;
    if (parseInt(lId, 10) > 0) GetAsync('Function=3&ProfileXApp=' + lId, function () { lTr.parentNode.removeChild(lTr); });
    else lTr.parentNode.removeChild(lTr);
}
// "conditions|actions|fare rule|integration rule|grace period" of a row
function Valid(pRow) { var v = El('hidIdAppXValid' + pRow).value.split('|'); while (v.length < 5) v.push(''); return v; }
function PopUpQuery(pRow) { var a = El('ddlApp' + pRow).value.split('|'); return '?Row=' + pRow + '&App=' + a[0] + '&Iss=' + a[1]; }
function OpenPageValidCond(pRow) { window.open('frmEodProfileCondValidForm.aspx' + PopUpQuery(pRow) + '&VC=' + encodeURIComponent(Valid(pRow)[0]), 'EodCondition', 'width=640,height=420'); }
function OpenPageValidAction(pRow) { window.open('frmEodProfileActionValidForm.aspx' + PopUpQuery(pRow) + '&VA=' + encodeURIComponent(Valid(pRow)[1]), 'EodAction', 'width=640,height=420'); }
function OpenPageRule(pRow) {
    var v = Valid(pRow);
    window.open('frmEodProfileFareRuleForm.aspx' + PopUpQuery(pRow) + (parseInt(v[2], 10) >= 0 ? '&Fr=' + v[2] : '') + (parseInt(v[3], 10) >= 0 ? '&Ir=' + v[3] : '') + '&Data=' + encodeURIComponent(v[4]), 'EodRule', 'width=640,height=420');
}
function SetValid(pRow, pIndex, pValue) { var v = Valid(pRow); v[pIndex] = pValue; El('hidIdAppXValid' + pRow).value = v.join('|'); }
function SetValidCond(pRow, pIds, pTexts) { SetValid(pRow, 0, pIds); El('lblValCondic' + pRow).innerHTML = pTexts; }
function SetValidAction(pRow, pIds, pTexts) { SetValid(pRow, 1, pIds); El('lblValAction' + pRow).innerHTML = pTexts; }
function SetRule(pRow, pFare, pFareText, pIntegration, pIntegrationText, pGrace) {
    SetValid(pRow, 2, pFare); SetValid(pRow, 3, pIntegration); SetValid(pRow, 4, pGrace);
    El('lblFareRule' + pRow).innerHTML = pFareText; El('lblIntegrationRule' + pRow).innerHTML = pIntegrationText;
}
function SaveApplications() {
    var lApps = [], lValid = [], lRows = AppRows(), lIns = El('<%= lstIns.ClientID %>'), lIds = [];
    for (var i = 0; i < lRows.length; i++)
        if (El('ddlApp' + lRows[i]).value != '-1') { lApps.push(El('ddlApp' + lRows[i]).value); lValid.push(Valid(lRows[i]).join('|')); }
    for (var j = 0; j < lIns.options.length; j++) { lIds.push(lIns.options[j].value); lIns.options[j].selected = false; }
    El('<%= lstAll.ClientID %>').selectedIndex = -1;
    El('<%= hidIdApps.ClientID %>').value = lApps.join(':');
    El('<%= hidIdAppXValid.ClientID %>').value = lValid.join(':');
    El('<%= hidIdsLstIns.ClientID %>').value = lIds.join(';');
    return true;
}
window.addEventListener('load', function () {
    if (El('<%= hidLoadTableApp.ClientID %>').value == 'True') GetAsync('Function=2&Profile=' + El('<%= hidProfileId.ClientID %>').value, AddRows);
    else AddApplication();
});
</script>
</asp:Content>
