<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SAPIntegrationList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litDate" runat="server" Text="Data" />
<asp:TextBox ID="txtDate" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filtrar" />
<a href="SAPIntegrationTripList.aspx">Viagens</a>
</fieldset>
<asp:GridView ID="grdSAPIntegration" runat="server" OnRowCommand="grdSAPIntegration_RowCommand" OnRowDataBound="grdSAPIntegration_RowDataBound" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="SIMT_START" HeaderText="Início" />
    <asp:BoundField DataField="SIMT_END" HeaderText="Fim" />
    <asp:BoundField DataField="SIMT_SUCCESS" HeaderText="Sucesso" />
    <asp:BoundField DataField="SIMT_ERROR" HeaderText="Erros" />
    <asp:BoundField DataField="SIMT_TOTAL" HeaderText="Total" />
    <asp:BoundField DataField="SIMT_TYPE" HeaderText="Tipo" />
    <asp:BoundField DataField="SIMT_ARGS" HeaderText="Argumentos" />
    <asp:BoundField DataField="SIMT_STATUS" HeaderText="Status" />
    <asp:HyperLinkField DataNavigateUrlFields="SIMT_ID" DataNavigateUrlFormatString="SAPIntegrationDetailsList.aspx?SIMT_ID={0}" Text="Viagens" />
    <asp:HyperLinkField DataNavigateUrlFields="SIMT_ID" DataNavigateUrlFormatString="SAPIntegrationLogList.aspx?SIMT_ID={0}" Text="Log" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset>
<asp:Literal ID="litManualRequestDate" runat="server" Text="Data" />
<input type="text" id="txtManualRequestDate" />
<asp:Literal ID="litManualRequestVehicles" runat="server" Text="Veículos" />
<input type="text" id="txtManualRequestVehicles" />
<input type="button" value="Solicitar" onclick="manualRequest();" />
</fieldset>
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" />
<script type="text/javascript">
// A manual run and the cancel icon of a waiting or open run go through SAPIntegration_Async; the list
// then opens again with the flag its code shows (ManualRequest=0, Cancel=0).
function callAsync(pQuery, pFlag) {
    var lRequest = new XMLHttpRequest();
    lRequest.open("GET", "SAPIntegration_Async.aspx?" + pQuery);
    lRequest.onload = function () {
        var lAnswer = JSON.parse(lRequest.responseText);
        if (lAnswer.ReturnCode == 0) location.href = "SAPIntegrationList.aspx?" + pFlag + "=0";
        else alert(lAnswer.ReturnMessage);
    };
    lRequest.send();
}
function manualRequest() {
    callAsync("Command=insertmanualrequest&date=" + encodeURIComponent(document.getElementById("txtManualRequestDate").value)
        + "&vehicles=" + encodeURIComponent(document.getElementById("txtManualRequestVehicles").value), "ManualRequest");
}
function cancelExecution(pId) {
    callAsync("Command=cancel&SIMT_ID=" + pId, "Cancel");
}
</script>
</asp:Content>
