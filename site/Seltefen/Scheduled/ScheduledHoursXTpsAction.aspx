<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ScheduledHoursXTpsAction" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litScheduledHoursGroup" runat="server" />
    <asp:TextBox ID="txtScheduleHoursGroup" runat="server" />
    <asp:Literal ID="litHours" runat="server" />
    <asp:TextBox ID="txtHours" runat="server" />
    <asp:Literal ID="litMaxQtde" runat="server" />
    <asp:TextBox ID="txtMaxQtde" runat="server" />
    <asp:Repeater ID="rptActions" runat="server" OnItemDataBound="rptActions_ItemDataBound"></asp:Repeater>
    <asp:HiddenField ID="hidTxtFields" runat="server" />
    <div id="gridActions" runat="server"></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <div id="fdsMainForm" runat="server"></div>
    <asp:HiddenField ID="hidRowEditId" runat="server" />
</asp:Content>
