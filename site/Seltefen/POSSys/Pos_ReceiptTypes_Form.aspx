<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_ReceiptTypes_Form" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litId" runat="server" />
    <asp:TextBox ID="txtID" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="litShortDescription" runat="server" />
    <asp:TextBox ID="txtShortDescription" runat="server" />
    <asp:Literal ID="litLongDescription" runat="server" />
    <asp:TextBox ID="txtLongDescription" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
