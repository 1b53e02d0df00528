<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.TransportProviderStoreForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    Description <asp:TextBox ID="txtDescription" runat="server" />
    Transport provider <asp:HiddenField ID="hidTranspProviderId" runat="server" />
    <asp:TextBox ID="txtTranspProvider" runat="server" />
    <asp:ImageButton ID="imgTranspProviderSearch" runat="server" AlternateText="Search" />
    Address <asp:TextBox ID="txtAddress" runat="server" />
    <asp:LinkButton ID="lnkDefaultCalendar" runat="server" Text="Default calendar" OnClick="lnkDefaultCalendar_Click" />
    <asp:LinkButton ID="lnkPeriodsExceptions" runat="server" Text="Periods and exceptions" OnClick="lnkPeriodsExceptions_Click" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
