<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ScheduledHoursForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="fdsMainForm" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:Literal ID="litScheduledHoursGroup" runat="server" Text="Hours group" />
    <asp:DropDownList ID="ddlScheduledHoursGroup" runat="server"></asp:DropDownList>
    <asp:Literal ID="litHours" runat="server" Text="Hour" />
    <asp:TextBox ID="txtHours" runat="server" />
    <asp:Literal ID="litMaxQtde" runat="server" Text="Maximum quantity" />
    <asp:TextBox ID="txtMaxQtde" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    </div>
</asp:Content>
