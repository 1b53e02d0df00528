<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DeviceSupplierForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<fieldset>
Code <asp:TextBox ID="txtDSU_CODE" runat="server" />
Name <asp:TextBox ID="txtDSU_NAME" runat="server" />
<div id="divDSU_STATUS" runat="server">Status <asp:DropDownList ID="ddlDSU_STATUS" runat="server" /></div>
</fieldset>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
