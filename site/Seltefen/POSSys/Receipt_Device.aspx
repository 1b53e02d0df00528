<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Receipt_Device" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ListBox ID="lstAvaliableDevices" runat="server"></asp:ListBox>
    <asp:ImageButton ID="btnInsertSelected" runat="server" OnClick="btnInsertSelected_Click" />
    <asp:ImageButton ID="btnInsertAll" runat="server" OnClick="btnInsertAll_Click" />
    <asp:ImageButton ID="btnRemoveAll" runat="server" OnClick="btnRemoveAll_Click" />
    <asp:ImageButton ID="btnRemoveSelected" runat="server" OnClick="btnRemoveSelected_Click" />
    <div id="divDevices" runat="server"></div>
    <asp:ListBox ID="lstRelatedDevices" runat="server"></asp:ListBox>
    <asp:Panel ID="pnlDevicesRelationship" runat="server"></asp:Panel>
    <asp:TextBox ID="txtBeginDate" runat="server" />
    <asp:TextBox ID="txtBeginHour" runat="server" />
    <asp:TextBox ID="txtEndDate" runat="server" />
    <asp:TextBox ID="txtEndHour" runat="server" />
    <asp:CheckBox ID="chkMonday" runat="server" />
    <asp:CheckBox ID="chkTuesday" runat="server" />
    <asp:CheckBox ID="chkWednesday" runat="server" />
    <asp:CheckBox ID="chkThursday" runat="server" />
    <asp:CheckBox ID="chkFriday" runat="server" />
    <asp:CheckBox ID="chkSaturday" runat="server" />
    <asp:CheckBox ID="chkSunday" runat="server" />
    <asp:Button ID="btnConfirm" runat="server" OnClick="btnConfirm_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
