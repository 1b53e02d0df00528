<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DeviceFirmwareVersionForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<fieldset id="fdsMainForm" runat="server">
<asp:Literal ID="litDVT_ID" runat="server" Text="Device type" /> <asp:DropDownList ID="ddlDVT_ID" runat="server" />
<asp:Literal ID="litDSU_CODE" runat="server" Text="Supplier" /> <asp:DropDownList ID="ddlDSU_CODE" runat="server" />
<asp:Literal ID="litDFV_VERSION" runat="server" Text="Version" /> <asp:TextBox ID="txtDFV_VERSION" runat="server" />
<asp:Literal ID="litDFV_DATESTART" runat="server" Text="Start" /> <asp:TextBox ID="txtDFV_DATESTART" runat="server" />
<asp:Literal ID="litDFV_DATEEND" runat="server" Text="End" /> <asp:TextBox ID="txtDFV_DATEEND" runat="server" />
<div id="divDFV_STATUS" runat="server"><asp:Literal ID="litDFV_STATUS" runat="server" Text="Status" /> <asp:DropDownList ID="ddlDFV_STATUS" runat="server" /></div>
</fieldset>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
