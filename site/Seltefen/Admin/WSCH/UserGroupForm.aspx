<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschUserGroupForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litInfo" runat="server" />
    <asp:Literal ID="litCode" runat="server" />
    <asp:TextBox ID="txtCode" runat="server" />
    <asp:Literal ID="litDesc" runat="server" />
    <asp:TextBox ID="txtDesc" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:Button ID="btnReturn" runat="server" OnClick="btnReturn_Click" />
</asp:Content>
