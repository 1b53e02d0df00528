<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UserBlockedPayModesForm" %>
<%@ Register TagPrefix="uc" TagName="UserSearch" Src="~/uc_UserSearch.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<fieldset>
Payment mode <asp:DropDownList ID="ddlPaymentForm" runat="server" />
User <uc:UserSearch ID="ucUserSearch" runat="server" />
</fieldset>
<asp:Button ID="btnConfirm" runat="server" Text="Confirm" OnClick="btnConfirm_Click" />
<asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
</asp:Content>
