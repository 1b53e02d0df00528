<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.FingerAccuracyDetails" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdnIsUpdate" runat="server" />
    <asp:HiddenField ID="hdnUserTypesSelected" runat="server" />
    <asp:HiddenField ID="hdnConditionsSeleted" runat="server" />
    <asp:HiddenField ID="hdnFingerPrintMT" runat="server" />
    <asp:Literal ID="litRegisterAccuracy" runat="server" />
    <asp:TextBox ID="txtRegisterAccuracy" runat="server" />
    <asp:Literal ID="litRequestAccuracy" runat="server" />
    <asp:TextBox ID="txtRequestAccuracy" runat="server" />
    <asp:Literal ID="litUserType" runat="server" />
    <asp:ListBox ID="lstUserTypes" runat="server"></asp:ListBox>
    <asp:ListBox ID="lstUserTypesXFingerAccuracy" runat="server"></asp:ListBox>
    <asp:Literal ID="litCondition" runat="server" />
    <asp:ListBox ID="lstConditions" runat="server"></asp:ListBox>
    <asp:ListBox ID="lstConditionsXFingerAccuracy" runat="server"></asp:ListBox>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <div id="Fieldset1" runat="server"></div>
</asp:Content>
