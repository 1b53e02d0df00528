<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SCMMonitoring" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<script type="text/javascript">
// Fills each credit series' tab (li crs_id, scm_tab_index; panel tabs-N) with SCMMonitoring_Async.aspx's
// Content, again every hidTimerRefresh milliseconds; a tab's link shows its panel.
function SCMLoadTab(pCrsId, pTabIndex) {
    var lRequest = new XMLHttpRequest();
    lRequest.open('GET', 'SCMMonitoring_Async.aspx?CRS_ID=' + pCrsId + '&TABINDEX=' + pTabIndex);
    lRequest.onload = function () {
        var lAnswer = JSON.parse(lRequest.responseText);
        document.getElementById('tabs-' + (parseInt(pTabIndex) + 1)).innerHTML = (lAnswer.ReturnId == '0') ? lAnswer.Content : lAnswer.ReturnMsg;
    };
    lRequest.send();
}
function SCMShowTab(pTabIndex) {
    var lPanels = document.getElementById('<%= divTabs.ClientID %>').children;
    for (var i = 0; i < lPanels.length; i++) lPanels[i].style.display = (i == pTabIndex) ? '' : 'none';
    return false;
}
function SCMLoad() {
    var lTabs = document.getElementById('<%= ulTabs.ClientID %>').getElementsByTagName('li');
    for (var i = 0; i < lTabs.length; i++) SCMLoadTab(lTabs[i].getAttribute('crs_id'), lTabs[i].getAttribute('scm_tab_index'));
}
// The help icon of a bar shows its legend, with the values of one kind (V value, T count, P percent).
function ShowSubtitle(pImage, pDiv, pType) {
    var lDiv = document.getElementById(pDiv), lSpans = lDiv.getElementsByTagName('span');
    for (var i = 0; i < lSpans.length; i++) lSpans[i].style.display = (lSpans[i].id.slice(-2) == '_' + pType) ? '' : 'none';
    lDiv.style.display = (lDiv.style.display == 'none') ? '' : 'none';
}
window.addEventListener('load', function () {
    var lTabs = document.getElementById('<%= ulTabs.ClientID %>').getElementsByTagName('a');
    for (var i = 0; i < lTabs.length; i++) lTabs[i].onclick = new Function('return SCMShowTab(' + i + ');');
    SCMShowTab(0);
    SCMLoad();
    var lRefresh = parseInt(document.getElementById('<%= hidTimerRefresh.ClientID %>').value);
    if (lRefresh > 0) setInterval(SCMLoad, lRefresh);
});
</script>
<asp:HiddenField ID="hidTimerRefresh" runat="server" />
<ul id="ulTabs" runat="server"></ul>
<div id="divTabs" runat="server"></div>
<div id="divSubtitleBalanceFlow" runat="server" ClientIDMode="Static" style="display:none">
<span id="lblFlowSuccessValue_V" runat="server"></span>
<span id="lblFlowSuccessValue_T" runat="server"></span>
<span id="lblFlowSuccessValue_P" runat="server"></span>
<span id="lblFlowWarningValue_V" runat="server"></span>
<span id="lblFlowWarningValue_T" runat="server"></span>
<span id="lblFlowWarningValue_P" runat="server"></span>
<span id="lblFlowCriticalValue_V" runat="server"></span>
<span id="lblFlowCriticalValue_T" runat="server"></span>
<span id="lblFlowCriticalValue_P" runat="server"></span>
</div>
<div id="divSubtitleM0Balance" runat="server" ClientIDMode="Static" style="display:none">
<span id="lblM0BalanceSuccessValue_V" runat="server"></span>
<span id="lblM0BalanceSuccessValue_T" runat="server"></span>
<span id="lblM0BalanceSuccessValue_P" runat="server"></span>
<span id="lblM0BalanceWarningValue_V" runat="server"></span>
<span id="lblM0BalanceWarningValue_T" runat="server"></span>
<span id="lblM0BalanceWarningValue_P" runat="server"></span>
<span id="lblM0BalanceCriticalValue_V" runat="server"></span>
<span id="lblM0BalanceCriticalValue_T" runat="server"></span>
<span id="lblM0BalanceCriticalValue_P" runat="server"></span>
</div>
<div id="divSubtitleM1Balance" runat="server" ClientIDMode="Static" style="display:none">
<span id="lblM1BalanceSuccessValue_V" runat="server"></span>
<span id="lblM1BalanceSuccessValue_T" runat="server"></span>
<span id="lblM1BalanceSuccessValue_P" runat="server"></span>
<span id="lblM1BalanceWarningValue_V" runat="server"></span>
<span id="lblM1BalanceWarningValue_T" runat="server"></span>
<span id="lblM1BalanceWarningValue_P" runat="server"></span>
<span id="lblM1BalanceCriticalValue_V" runat="server"></span>
<span id="lblM1BalanceCriticalValue_T" runat="server"></span>
<span id="lblM1BalanceCriticalValue_P" runat="server"></span>
</div>
<div id="divSubtitleM2Balance" runat="server" ClientIDMode="Static" style="display:none">
<span id="lblM2BalanceSuccessValue_V" runat="server"></span>
<span id="lblM2BalanceSuccessValue_T" runat="server"></span>
<span id="lblM2BalanceSuccessValue_P" runat="server"></span>
<span id="lblM2BalanceWarningValue_V" runat="server"></span>
<span id="lblM2BalanceWarningValue_T" runat="server"></span>
<span id="lblM2BalanceWarningValue_P" runat="server"></span>
<span id="lblM2BalanceCriticalValue_V" runat="server"></span>
<span id="lblM2BalanceCriticalValue_T" runat="server"></span>
<span id="lblM2BalanceCriticalValue_P" runat="server"></span>
</div>
</asp:Content>
