<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Scm_DeviceParameters_Form" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<fieldset id="fdsMainForm" runat="server">
Code <asp:TextBox ID="txtId" runat="server" />
Data type <asp:TextBox ID="txtDataType" runat="server" />
Value <asp:TextBox ID="txtValue" runat="server" />
Status <asp:DropDownList ID="ddlStatus" runat="server" />
</fieldset>
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
