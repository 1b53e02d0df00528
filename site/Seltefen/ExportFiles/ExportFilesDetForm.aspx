<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExportFilesDetForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:GridView ID="grdDetProcess" runat="server" AutoGenerateColumns="true" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
