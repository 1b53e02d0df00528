<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExternalCheckingAccountForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="litPeriod" runat="server" />
<asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Literal ID="LitTransportProvider" runat="server" />
<asp:DropDownList ID="ddlTransportProvider" runat="server" />
<asp:Literal ID="litDate" runat="server" />
<asp:TextBox ID="txtDate" runat="server" />
<asp:Literal ID="litType" runat="server" />
<asp:DropDownList ID="ddlType" runat="server" />
<asp:Literal ID="litValue" runat="server" />
<asp:TextBox ID="txtValue" runat="server" />
<asp:Label ID="lblValue_Rqd" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
