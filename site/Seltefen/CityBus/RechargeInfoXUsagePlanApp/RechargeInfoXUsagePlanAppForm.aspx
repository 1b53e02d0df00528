<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.RechargeInfoXUsagePlanAppForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRiupAppId" runat="server" />
<asp:HiddenField ID="hidRechargeInfoId" runat="server" />
<asp:HiddenField ID="hidIsPostpaid" runat="server" />
<asp:Literal ID="litUserId" runat="server" />
<asp:TextBox ID="txtUserId" runat="server" />
<asp:Literal ID="litUserName" runat="server" />
<asp:TextBox ID="txtUserName" runat="server" />
<asp:Literal ID="litUsagePlan" runat="server" />
<asp:DropDownList ID="ddlUsagePlan" runat="server" OnSelectedIndexChanged="ddlUsagePlan_SelectedIndexChanged" AutoPostBack="true" />
<asp:Literal ID="litApplication" runat="server" />
<asp:DropDownList ID="ddlApplication" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
