<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.TransportProviderStoreForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:HiddenField ID="hidTranspProviderId" runat="server" />
    <asp:ImageButton ID="imgTranspProviderSearch" runat="server" />
    <asp:LinkButton ID="lnkDefaultCalendar" runat="server" OnClick="lnkDefaultCalendar_Click" />
    <asp:LinkButton ID="lnkPeriodsExceptions" runat="server" OnClick="lnkPeriodsExceptions_Click" />
    <asp:TextBox ID="txtAddress" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:TextBox ID="txtTranspProvider" runat="server" />
</asp:Content>
