<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="Seltefen_Admin_WSCH_PreLimitsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:TextBox ID="txtName" runat="server" />
    <asp:TextBox ID="txtRegistry" runat="server" />
    <select id="ddlTransportProvider" runat="server"></select>
    <select id="ddlFunction" runat="server"></select>
    <asp:TextBox ID="txtQtyGenerated" runat="server" />
    <asp:FileUpload ID="fUpload" runat="server" />
    <asp:Button ID="btnSalvar" runat="server" Text="Salvar" OnClick="btnSalvar_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Voltar" OnClick="btnBack_Click" />
</asp:Content>
