<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BilletGeneratorForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsMainForm" runat="server">
<asp:Button ID="btnGeneratorBillet" runat="server" Text="Generate the slips of the usage-plan bills" OnClick="btnGeneratorBillet_Click" />
</fieldset>
</asp:Content>
