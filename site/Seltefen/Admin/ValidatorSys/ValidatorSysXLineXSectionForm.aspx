<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ValidatorSysXLineXSectionForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidLSInputs" runat="server" />
<input type="hidden" id="hidIdLineVisible" runat="server" />
<table id="tabMain" runat="server"><tr><td></td></tr></table>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
