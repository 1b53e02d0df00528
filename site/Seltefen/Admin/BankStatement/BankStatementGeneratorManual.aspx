<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BankStatementGeneratorManual" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:DropDownList ID="ddlCED_ID" runat="server" />
<asp:TextBox ID="txtSTARTDATE" runat="server" />
<asp:TextBox ID="txtENDDATE" runat="server" />
<asp:Button ID="btnProcess" runat="server" OnClick="btnProcess_Click" />
</asp:Content>
