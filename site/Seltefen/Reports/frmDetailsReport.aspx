<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmDetailsReport" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<div id="DivHeader" runat="server"><h4><asp:Literal ID="litFiltersTitle" runat="server" Text="Filtros" /></h4><asp:Literal ID="litFiltersContent" runat="server" /></div>
<div id="DivDest" runat="server"><h4><asp:Literal ID="litEmailsTitle" runat="server" Text="E-mails" /></h4><asp:Literal ID="litEmailsContent" runat="server" /></div>
<div id="DivErrors" runat="server"><h4><asp:Literal ID="litErrorGridTitle" runat="server" Text="Erros" /></h4>
<asp:GridView ID="gvErrors" runat="server" AutoGenerateColumns="true" /></div>
</fieldset>
</asp:Content>
