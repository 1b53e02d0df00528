<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/UnSeltefenMaster.master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LoginRedirect" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">function PageInit() { }</script>
</asp:Content>
