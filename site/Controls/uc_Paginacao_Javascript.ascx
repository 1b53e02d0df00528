<%@ Control Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.Client.Www.Controls.uc_Paginacao_Javascript" %>
<asp:Panel ID="pnlPaginacao" runat="server" CssClass="paging">
    <asp:Label ID="lblPrimeira" runat="server" /><asp:LinkButton ID="lnkPrimeira" runat="server">&laquo;</asp:LinkButton>
    <asp:Label ID="lblAnterior" runat="server" /><asp:LinkButton ID="lnkAnterior" runat="server">&lsaquo;</asp:LinkButton>
    <asp:Label ID="lblPaginaAtual" runat="server" />
    <asp:Label ID="lblProxima" runat="server" /><asp:LinkButton ID="lnkProxima" runat="server">&rsaquo;</asp:LinkButton>
    <asp:Label ID="lblUltima" runat="server" /><asp:LinkButton ID="lnkUltima" runat="server">&raquo;</asp:LinkButton>
    <asp:Label ID="lblTotalRegistros" runat="server" />
</asp:Panel>
