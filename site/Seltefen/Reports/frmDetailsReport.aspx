<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmDetailsReport" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litFiltersTitle" runat="server" />
<asp:Literal ID="litFiltersContent" runat="server" />
<div id="DivHeader" runat="server"></div>
<asp:Literal ID="litEmailsTitle" runat="server" />
<asp:Literal ID="litEmailsContent" runat="server" />
<div id="DivDest" runat="server"></div>
<asp:Literal ID="litErrorGridTitle" runat="server" />
<asp:GridView ID="gvErrors" runat="server" AutoGenerateColumns="true" />
<div id="DivErrors" runat="server"></div>
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
