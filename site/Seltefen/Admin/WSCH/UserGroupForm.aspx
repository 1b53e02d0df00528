<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschUserGroupForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
<asp:Literal ID="litInfo" runat="server" Text="Grupo de usuários" />
<asp:Literal ID="litCode" runat="server" Text="Código" /> <asp:TextBox ID="txtCode" runat="server" Enabled="false" />
<asp:Literal ID="litDesc" runat="server" Text="Descrição" /> <asp:TextBox ID="txtDesc" runat="server" MaxLength="100" />
</fieldset>
<asp:Button ID="btnInsert" runat="server" Text="Salvar" OnClick="btnInsert_Click" />
<asp:Button ID="btnReturn" runat="server" Text="Voltar" OnClick="btnReturn_Click" />
</asp:Content>
