<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BilletGeneratorForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnGeneratorBillet" runat="server" OnClick="btnGeneratorBillet_Click" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
