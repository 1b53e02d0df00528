<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PendingDocForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:TextBox ID="txtPEND_DESCRIPTION" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" />
</asp:Content>
