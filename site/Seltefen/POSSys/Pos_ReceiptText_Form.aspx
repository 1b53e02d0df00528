<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_ReceiptText_Form" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:TextBox ID="txtID" runat="server" />
    <asp:TextBox ID="txtText" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:RadioButtonList ID="rblHeaderFooterFlag" runat="server"><asp:ListItem Value="Header" /><asp:ListItem Value="Footer" /></asp:RadioButtonList>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
