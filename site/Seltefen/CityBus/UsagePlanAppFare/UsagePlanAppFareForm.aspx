<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsagePlanAppFareForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<fieldset id="fdsMainForm" runat="server">
<asp:Literal ID="litApplication" runat="server" Text="Application" /> <asp:DropDownList ID="ddlAplication" runat="server" />
<asp:Literal ID="litPeriod" runat="server" Text="Period" /> <asp:TextBox ID="txtStartPeriod" runat="server" />
<asp:Literal ID="litUntil" runat="server" Text="until" /> <asp:TextBox ID="txtEndPeriod" runat="server" />
<asp:Literal ID="litFareValue" runat="server" Text="Fare" /> <asp:TextBox ID="txtFareValue" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
</fieldset>
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
