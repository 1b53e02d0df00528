<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="Seltefen_Admin_WSCH_LimitsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
<asp:Label ID="litCodigoOficio" runat="server" Text="Nº Ofício" /> <asp:TextBox ID="txtCodigoOficio" runat="server" Enabled="false" />
<asp:Label ID="lblTransportProvider" runat="server" Text="Operadora" /> <select id="ddlTransportProvider" runat="server"></select>
<asp:RequiredFieldValidator ID="rqvDataFinal" runat="server" ControlToValidate="ddlTransportProvider" ErrorMessage="Informe a operadora" />
<asp:Label ID="lblOpenDate" runat="server" Text="Data de Abertura" /> <asp:TextBox ID="txtOpenDate" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtOpenDate" ErrorMessage="Informe a data de abertura" />
<asp:Label ID="litObservacao" runat="server" Text="Observação" /> <asp:TextBox ID="txtObservacao" runat="server" />
<asp:Label ID="litStatus" runat="server" Text="Status" /> <select id="ddlStatus" runat="server"></select>
<div id="ClosedContainer" runat="server" visible="false">
<asp:Label ID="litBatchNbr" runat="server" Text="Lote" /> <select id="ddlBatchNbr" runat="server"></select>
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddlBatchNbr" ErrorMessage="Informe o lote" />
<asp:Label ID="litDateClose" runat="server" Text="Data de Fechamento" /> <asp:TextBox ID="txtDateClose" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtDateClose" ErrorMessage="Informe a data de fechamento" />
</div>
</fieldset>
<asp:Button ID="btnSalvar" runat="server" Text="Salvar" OnClick="btnSalvar_Click" />
<asp:Button ID="btnBack" runat="server" Text="Voltar" CausesValidation="false" OnClick="btnBack_Click" />
</asp:Content>
