<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PosOperatorGroupsXFunctionsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidSelFunctions" runat="server" />
    <asp:Literal ID="litGroup" runat="server" />
    <asp:Literal ID="litPOG_DESC" runat="server" />
    <div id="lblPOG_DESC" runat="server"></div>
    <asp:Literal ID="litAvaiableFunctions" runat="server" />
    <asp:ListBox ID="lstAllFunctions" runat="server"></asp:ListBox>
    <asp:Literal ID="litSelectedFunctions" runat="server" />
    <asp:ListBox ID="lstSelFunctions" runat="server"></asp:ListBox>
    <asp:Button ID="btnFilter" runat="server" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <div id="fdsMainForm" runat="server"></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
</asp:Content>
