<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="SeltefenAdminWschLimitsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="litDataInicio" runat="server" Text="Data Inicial" />
    <asp:TextBox ID="txtDataInicio" runat="server" />
    <asp:RequiredFieldValidator ID="rqvData" runat="server" ControlToValidate="txtDataInicio" ErrorMessage="Informe a data inicial" />
    <asp:Label ID="litDatafinal" runat="server" Text="Data Final" />
    <asp:TextBox ID="txtDataFinal" runat="server" />
    <asp:RequiredFieldValidator ID="rqvDataFinal" runat="server" ControlToValidate="txtDataFinal" ErrorMessage="Informe a data final" />
    <asp:CompareValidator ID="cpvData" runat="server" ControlToValidate="txtDataFinal" ControlToCompare="txtDataInicio" Operator="GreaterThanEqual" Type="Date" />
    <asp:Label ID="litQtdAutorizada" runat="server" Text="Quantidade Autorizada" />
    <asp:TextBox ID="txtQtdAutorizada" runat="server" />
    <asp:RequiredFieldValidator ID="rqvQtdAutorizada" runat="server" ControlToValidate="txtQtdAutorizada" ErrorMessage="Informe a quantidade autorizada" />
    <asp:CompareValidator ID="cpvQtdMaxAutorizada" runat="server" ControlToValidate="txtQtdAutorizada" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Quantidade inválida" />
    <asp:Label ID="litLocal" runat="server" Text="Local" />
    <select id="ddlLocal" runat="server"></select>
    <asp:Button ID="btnSalvar" runat="server" Text="Salvar" OnClick="btnSalvar_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Voltar" CausesValidation="false" OnClick="btnBack_Click" />
</asp:Content>
