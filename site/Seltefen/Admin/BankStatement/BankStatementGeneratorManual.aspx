<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BankStatementGeneratorManual" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
Payee <asp:DropDownList ID="ddlCED_ID" runat="server" />
Registered from <asp:TextBox ID="txtSTARTDATE" runat="server" /> to <asp:TextBox ID="txtENDDATE" runat="server" /> (dd/MM/yyyy HH:mm:ss)
<asp:Button ID="btnProcess" runat="server" Text="Process" OnClick="btnProcess_Click" />
</fieldset>
</asp:Content>
