<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SAPIntegrationTripList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litId" runat="server" Text="Viagem" /> <asp:TextBox ID="txtIdValue" runat="server" />
<asp:Literal ID="litDateProcInit" runat="server" Text="Recebido de" /> <asp:TextBox ID="txtDateProcInit" runat="server" />
<asp:Literal ID="litDateProcEnd" runat="server" Text="até" /> <asp:TextBox ID="txtDateProcEnd" runat="server" />
<asp:Literal ID="litDateVincInit" runat="server" Text="Vínculo de" /> <asp:TextBox ID="txtDateVincInit" runat="server" />
<asp:Literal ID="litDateVincEnd" runat="server" Text="até" /> <asp:TextBox ID="txtDateVincEnd" runat="server" />
<asp:Literal ID="litCompany" runat="server" Text="Empresa" /> <asp:DropDownList ID="ddlCompanyValue" runat="server" />
<asp:Literal ID="litVehicle" runat="server" Text="Veículo" /> <asp:TextBox ID="txtVehicleValue" runat="server" />
<asp:Literal ID="litFile" runat="server" Text="Arquivo" /> <asp:TextBox ID="txtFile" runat="server" />
<asp:RadioButton ID="rbtOpcaoAnalitic" runat="server" GroupName="Opcao" Text="Analítico" Checked="true" />
<asp:RadioButton ID="rbtOpcaoSintetic" runat="server" GroupName="Opcao" Text="Sintético" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filtrar" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" />
</fieldset>
<asp:Button ID="btnExportAnalitic" runat="server" OnClick="exportAnalitic" Text="Exportar" />
<asp:GridView ID="grdSAPIntegrationDetailsAnalitic" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowCommand="grdSAPIntegrationDetails_RowCommand" OnRowDataBound="grdSAPIntegrationDetails_RowDataBound">
  <Columns>
    <asp:BoundField DataField="UDF_RECEIVEDATE" HeaderText="Recebido" />
    <asp:BoundField DataField="UDS_STADATE_VINC_COB" HeaderText="Vínculo" />
    <asp:BoundField DataField="TP_ID" HeaderText="Empresa" />
    <asp:BoundField DataField="UDF_FILENAME" HeaderText="Arquivo" />
    <asp:BoundField DataField="VEH_ID" HeaderText="Veículo" />
    <asp:BoundField DataField="ZZIDSERV" HeaderText="Viagem" />
    <asp:BoundField DataField="UDS_CRDSRNMOT" HeaderText="Motorista" />
    <asp:BoundField DataField="UDS_SHIFT" HeaderText="Turno" />
    <asp:BoundField DataField="LD_DESCSHORT" HeaderText="Linha" />
    <asp:BoundField DataField="LDR_ID" HeaderText="Sentido" />
    <asp:BoundField DataField="APP_DESCSHORT" HeaderText="Aplicação" />
    <asp:BoundField DataField="BS_DESC" HeaderText="Status" />
    <asp:BoundField DataField="FAREVALUE" HeaderText="Tarifa" />
    <asp:BoundField DataField="TDT_QTYPSG" HeaderText="Passageiros" />
    <asp:BoundField DataField="TDT_QTYVAL" HeaderText="Valor" />
  </Columns>
</asp:GridView>
<asp:GridView ID="grdSAPIntegrationDetailsAnaliticExport" runat="server" AutoGenerateColumns="false" ShowFooter="true" EnableViewState="false" OnRowDataBound="grdSAPIntegrationDetails_RowDataBound">
  <Columns>
    <asp:BoundField DataField="UDF_RECEIVEDATE" HeaderText="Recebido" />
    <asp:BoundField DataField="UDS_STADATE_VINC_COB" HeaderText="Vínculo" />
    <asp:BoundField DataField="TP_ID" HeaderText="Empresa" />
    <asp:BoundField DataField="UDF_FILENAME" HeaderText="Arquivo" />
    <asp:BoundField DataField="VEH_ID" HeaderText="Veículo" />
    <asp:BoundField DataField="ZZIDSERV" HeaderText="Viagem" />
    <asp:BoundField DataField="UDS_CRDSRNMOT" HeaderText="Motorista" />
    <asp:BoundField DataField="UDS_SHIFT" HeaderText="Turno" />
    <asp:BoundField DataField="LD_DESCSHORT" HeaderText="Linha" />
    <asp:BoundField DataField="LDR_ID" HeaderText="Sentido" />
    <asp:BoundField DataField="APP_DESCSHORT" HeaderText="Aplicação" />
    <asp:BoundField DataField="BS_DESC" HeaderText="Status" />
    <asp:BoundField DataField="FAREVALUE" HeaderText="Tarifa" />
    <asp:BoundField DataField="TDT_QTYPSG" HeaderText="Passageiros" />
    <asp:BoundField DataField="TDT_QTYVAL" HeaderText="Valor" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnExportSintetic" runat="server" OnClick="exportSintetic" Text="Exportar" />
<asp:GridView ID="grdSAPIntegrationDetailsSintetic" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowCommand="grdSAPIntegrationDetails_RowCommand" OnRowDataBound="grdSAPIntegrationDetails_RowDataBound">
  <Columns>
    <asp:BoundField DataField="UDF_RECEIVEDATE" HeaderText="Recebido" />
    <asp:BoundField DataField="UDS_STADATE_VINC_COB" HeaderText="Vínculo" />
    <asp:BoundField DataField="TP_ID" HeaderText="Empresa" />
    <asp:BoundField DataField="VEH_ID" HeaderText="Veículo" />
    <asp:BoundField DataField="ZZIDSERV" HeaderText="Viagem" />
    <asp:BoundField DataField="TDT_QTYPSG" HeaderText="Passageiros" />
    <asp:BoundField DataField="TDT_QTYVAL" HeaderText="Valor" />
    <asp:BoundField DataField="UDF_FILENAME" HeaderText="Arquivo" />
  </Columns>
</asp:GridView>
<asp:GridView ID="grdSAPIntegrationDetailsSinteticExport" runat="server" AutoGenerateColumns="false" ShowFooter="true" EnableViewState="false" OnRowDataBound="grdSAPIntegrationDetails_RowDataBound">
  <Columns>
    <asp:BoundField DataField="UDF_RECEIVEDATE" HeaderText="Recebido" />
    <asp:BoundField DataField="UDS_STADATE_VINC_COB" HeaderText="Vínculo" />
    <asp:BoundField DataField="TP_ID" HeaderText="Empresa" />
    <asp:BoundField DataField="VEH_ID" HeaderText="Veículo" />
    <asp:BoundField DataField="ZZIDSERV" HeaderText="Viagem" />
    <asp:BoundField DataField="TDT_QTYPSG" HeaderText="Passageiros" />
    <asp:BoundField DataField="TDT_QTYVAL" HeaderText="Valor" />
    <asp:BoundField DataField="UDF_FILENAME" HeaderText="Arquivo" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao2" runat="server" />
</asp:Content>
