<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineIntegrationGroupForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:HiddenField ID="hidListIntegrationsSel" runat="server" />
    <asp:Literal ID="litDescription" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:Literal ID="litDescriptionLineDetails" runat="server" />
    <asp:Literal ID="litAvailableIntegration" runat="server" />
    <asp:ListBox ID="lstAllIntegrations" runat="server"></asp:ListBox>
    <asp:Literal ID="litSelectedIntegration" runat="server" />
    <asp:Panel ID="Panel1" runat="server"></asp:Panel>
    <table id="Table1" runat="server"></table>
    <div id="tabs" runat="server"></div>
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
