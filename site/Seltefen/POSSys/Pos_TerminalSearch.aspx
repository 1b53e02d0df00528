<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_TerminalSearch" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:TextBox ID="txtCode" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:GridView ID="grdTerminalSearch" runat="server" OnRowDataBound="grdTerminalSearch_DataBound"></asp:GridView>
    <asp:Button ID="btnSelect" runat="server" OnClick="btnSelect_Click" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
</asp:Content>
