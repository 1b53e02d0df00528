<%@ Control Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging" %>
<asp:Panel ID="pnlPaginacao" runat="server" CssClass="paging">
    <asp:LinkButton ID="lnkPrimeira" runat="server" OnClick="lnkPrimeira_Click">&laquo;</asp:LinkButton>
    <asp:LinkButton ID="lnkAnterior" runat="server" OnClick="lnkAnterior_Click">&lsaquo;</asp:LinkButton>
    <asp:Label ID="lblPaginaAtual" runat="server" />
    <asp:LinkButton ID="lnkProxima" runat="server" OnClick="lnkProxima_Click">&rsaquo;</asp:LinkButton>
    <asp:LinkButton ID="lnkUltima" runat="server" OnClick="lnkUltima_Click">&raquo;</asp:LinkButton>
    <asp:Label ID="lblTotalRegistros" runat="server" />
    <asp:TextBox ID="txtPage" runat="server" Columns="4" AutoPostBack="true" OnTextChanged="txtPage_TextChanged" ValidationGroup="uc_Paging" />
    <asp:Button ID="btnGo" runat="server" Text="Ir" OnClick="btnGo_Click" ValidationGroup="uc_Paging" />
    <asp:CustomValidator ID="cstPage" runat="server" ControlToValidate="txtPage" OnServerValidate="cstPage_ServerValidate" ValidationGroup="uc_Paging" Display="Dynamic" Text="*" />
</asp:Panel>
