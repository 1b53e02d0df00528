<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ApplicationsList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litCode" runat="server" />
<asp:TextBox ID="txtCode" runat="server" />
<asp:Literal ID="litName" runat="server" />
<asp:TextBox ID="txtName" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
<fieldset id="fdsSearchList" runat="server"></fieldset>
</asp:Content>
