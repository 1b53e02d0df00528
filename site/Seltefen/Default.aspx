<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage" %>
<%-- Landing page of the signed-in administration (the page the sign-in link of start.sh opens):
     the master only, for a user with a session. --%>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>Mercury WebAdmin</p>
</asp:Content>
