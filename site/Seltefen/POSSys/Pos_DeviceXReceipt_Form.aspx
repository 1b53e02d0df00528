<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DeviceXReceipt_Form" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:DropDownList ID="ddlReceipt" runat="server"></asp:DropDownList>
    <asp:TextBox ID="txtBeginDate" runat="server" />
    <asp:TextBox ID="txtBeginHour" runat="server" />
    <asp:TextBox ID="txtEndDate" runat="server" />
    <asp:TextBox ID="txtEndHour" runat="server" />
    <asp:CheckBox ID="chkSunday" runat="server" />
    <asp:CheckBox ID="chkMonday" runat="server" />
    <asp:CheckBox ID="chkTuesday" runat="server" />
    <asp:CheckBox ID="chkWednesday" runat="server" />
    <asp:CheckBox ID="chkThursday" runat="server" />
    <asp:CheckBox ID="chkFriday" runat="server" />
    <asp:CheckBox ID="chkSaturday" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
