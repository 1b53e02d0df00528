<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.CorrelationForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
<asp:HiddenField ID="hidCPRCID" runat="server" />
<asp:DropDownList ID="ddlIssuer" runat="server" />
<asp:DropDownList ID="ddlApplication" runat="server" />
<asp:DropDownList ID="ddlRelatedIssuer" runat="server" />
<asp:DropDownList ID="ddlRelatedApplication" runat="server" />
<asp:TextBox ID="txtPercentDebit" runat="server" />
<asp:TextBox ID="txtPercentRecord" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</fieldset>
</asp:Content>
