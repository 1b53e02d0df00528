<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderConditionsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:HiddenField ID="hidSoftwareId" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:TextBox ID="txtPriority" runat="server" />
<asp:Literal ID="litIntervalType" runat="server" />
<asp:DropDownList ID="ddlIntervalType" runat="server" />
<asp:Literal ID="litTypeOfCollection" runat="server" />
<asp:DropDownList ID="ddlTypeOfCollection" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
