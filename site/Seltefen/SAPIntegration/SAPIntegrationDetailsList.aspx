<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SAPIntegrationDetailsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
<asp:Literal ID="litStart" runat="server" Text="Início" />: <asp:Literal ID="litStartValue" runat="server" />
<asp:Literal ID="litSuccess" runat="server" Text="Sucesso" />: <asp:Literal ID="litSuccessValue" runat="server" />
<asp:Literal ID="litEnd" runat="server" Text="Fim" />: <asp:Literal ID="litEndValue" runat="server" />
<asp:Literal ID="litError" runat="server" Text="Erros" />: <asp:Literal ID="litErrorValue" runat="server" />
<asp:Literal ID="litDuration" runat="server" Text="Duração" />: <asp:Literal ID="litDurationValue" runat="server" />
<asp:Literal ID="litTotal" runat="server" Text="Total" />: <asp:Literal ID="litTotalValue" runat="server" />
</fieldset>
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litStatus" runat="server" Text="Status" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filtrar" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" />
</fieldset>
<asp:GridView ID="grdSAPIntegrationDetails" runat="server" OnRowCommand="grdSAPIntegrationDetails_RowCommand" OnRowDataBound="grdSAPIntegrationDetails_RowDataBound" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="TP_ID" HeaderText="Empresa" />
    <asp:BoundField DataField="VEH_ID" HeaderText="Veículo" />
    <asp:BoundField DataField="UDS_DTFINANCIAL" HeaderText="Data" />
    <asp:BoundField DataField="UDS_CRDSRNMOT" HeaderText="Motorista" />
    <asp:BoundField DataField="UDS_SHIFT" HeaderText="Turno" />
    <asp:BoundField DataField="LD_DESCSHORT" HeaderText="Linha" />
    <asp:BoundField DataField="UDTM_ID" HeaderText="Viagem" />
    <asp:BoundField DataField="LDR_ID" HeaderText="Sentido" />
    <asp:BoundField DataField="SIDT_STATUS" HeaderText="Status" />
    <asp:BoundField DataField="UDF_FILENAME" HeaderText="Arquivo" />
    <asp:TemplateField>
      <ItemTemplate><a href="javascript:tripDetails(<%# Eval("UDTM_ID") %>);">Aplicações</a></ItemTemplate>
    </asp:TemplateField>
    <asp:TemplateField>
      <ItemTemplate><a href='<%# "SAPIntegrationLogList.aspx?Origin=Detail&SIMT_ID=" + Eval("SIMT_ID") + "&SIDT_ID=" + Eval("SIDT_ID") + "&UDTM_ID=" + Eval("UDTM_ID") + "&UDS_DTFINANCIAL=" + Server.UrlEncode(Eval("UDS_DTFINANCIAL", "{0:dd/MM/yyyy}")) + "&LD_DESCSHORT=" + Server.UrlEncode(Eval("LD_DESCSHORT").ToString()) + "&UDS_CRDSRNMOT=" + Eval("UDS_CRDSRNMOT") + "&VEH_ID=" + Eval("VEH_ID") + "&LDR_ID=" + Eval("LDR_ID") + "&SIDT_STATUS=" + Eval("SIDT_STATUS") %>'>Log</a></ItemTemplate>
    </asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<div id="divTripDetails"></div>
<script type="text/javascript">
// A trip's applications (SAPIntegration_Async, Command gettripdetails), shown under the list.
function tripDetails(pId) {
    var lRequest = new XMLHttpRequest();
    lRequest.open("GET", "SAPIntegration_Async.aspx?Command=gettripdetails&UDTM_ID=" + pId);
    lRequest.onload = function () {
        var lAnswer = JSON.parse(lRequest.responseText);
        if (lAnswer.ReturnCode != 0) { alert(lAnswer.ReturnMessage); return; }
        var lHtml = "<table><tr><th>Viagem " + pId + "</th><th>Aplicação</th><th>Status</th><th>Tarifa</th><th>Passageiros</th><th>Valor</th></tr>";
        JSON.parse(lAnswer.ReturnObject).forEach(function (r) {
            lHtml += "<tr><td>" + r.APP_ID + "</td><td>" + r.APP_DESCSHORT + "</td><td>" + r.BS_DESC + "</td><td>" + r.FAREVALUE
                + "</td><td>" + r.TDT_QTYPSG + "</td><td>" + r.TDT_QTYVAL + "</td></tr>";
        });
        document.getElementById("divTripDetails").innerHTML = lHtml + "</table>";
    };
    lRequest.send();
}
</script>
</asp:Content>
