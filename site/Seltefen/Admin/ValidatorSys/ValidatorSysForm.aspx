<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ValidatorSysForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:DropDownList ID="ddlIssuer" runat="server" />
<asp:DropDownList ID="ddlKeyType" runat="server" />
<asp:DropDownList ID="ddlSecType" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:TextBox ID="txtMoreInf" runat="server" />
<asp:TextBox ID="txtPriority" runat="server" />
<asp:TextBox ID="txtSector" runat="server" />
<asp:TextBox ID="txtSlot" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
