<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.User.RegistrationHandicappedForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:GridView ID="grdHistory" runat="server" AutoGenerateColumns="true"></asp:GridView>
    <asp:Button ID="btnRenew" runat="server" Text="Recadastrar" OnClick="btnRenew_Click" />
</asp:Content>
