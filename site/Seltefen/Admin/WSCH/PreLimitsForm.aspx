<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="Seltefen_Admin_WSCH_PreLimitsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
Nome <asp:TextBox ID="txtName" runat="server" />
Matrícula <asp:TextBox ID="txtRegistry" runat="server" />
Operadora <select id="ddlTransportProvider" runat="server"></select>
Função <select id="ddlFunction" runat="server"></select>
Quantidade <asp:TextBox ID="txtQtyGenerated" runat="server" />
Foto <asp:FileUpload ID="fUpload" runat="server" />
</fieldset>
<asp:Button ID="btnSalvar" runat="server" Text="Salvar" OnClick="btnSalvar_Click" />
<asp:Button ID="btnBack" runat="server" Text="Voltar" OnClick="btnBack_Click" />
</asp:Content>
