<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SAPIntegrationLogList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<div id="logSIDT" runat="server">
<asp:Literal ID="litTripId" runat="server" Text="Viagem" />: <asp:Literal ID="litTripIdValue" runat="server" />
<asp:Literal ID="litDate" runat="server" Text="Data" />: <asp:Literal ID="litDateValue" runat="server" />
<asp:Literal ID="litLine" runat="server" Text="Linha" />: <asp:Literal ID="litLineValue" runat="server" />
<asp:Literal ID="litDriver" runat="server" Text="Motorista" />: <asp:Literal ID="litDriverValue" runat="server" />
<asp:Literal ID="litVehicle" runat="server" Text="Veículo" />: <asp:Literal ID="litVehicleValue" runat="server" />
<asp:Literal ID="litDirection" runat="server" Text="Sentido" />: <asp:Literal ID="litDirectionValue" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" />: <asp:Literal ID="litStatusValue" runat="server" />
</div>
<div id="logSIMT" runat="server">
<asp:Literal ID="litStart" runat="server" Text="Início" />: <asp:Literal ID="litStartValue" runat="server" />
<asp:Literal ID="litSuccess" runat="server" Text="Sucesso" />: <asp:Literal ID="litSuccessValue" runat="server" />
<asp:Literal ID="litEnd" runat="server" Text="Fim" />: <asp:Literal ID="litEndValue" runat="server" />
<asp:Literal ID="litError" runat="server" Text="Erros" />: <asp:Literal ID="litErrorValue" runat="server" />
<asp:Literal ID="litDuration" runat="server" Text="Duração" />: <asp:Literal ID="litDurationValue" runat="server" />
<asp:Literal ID="litTotal" runat="server" Text="Total" />: <asp:Literal ID="litTotalValue" runat="server" />
</div>
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litPageSize" runat="server" Text="Linhas por página" />
<asp:TextBox ID="txtPageSize" runat="server" />
<asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="Atualizar" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" />
</fieldset>
<asp:GridView ID="grdSAPIntegrationLog" runat="server" OnRowCommand="grdSAPIntegrationLog_RowCommand" OnRowDataBound="grdSAPIntegrationLog_RowDataBound" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="SIL_LOGDATE" HeaderText="Data" />
    <asp:BoundField DataField="SIL_LOGMESSAGE" HeaderText="Mensagem" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
