<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderUsagePlanForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidPrvUpId" runat="server" />
<asp:HiddenField ID="hidPrvId" runat="server" />
<asp:Literal ID="litUsagePlan" runat="server" />
<asp:DropDownList ID="ddlUsagePlan" runat="server" OnSelectedIndexChanged="ddlUsagePlan_SelectedIndexChanged" AutoPostBack="true" />
<asp:Literal ID="litApplication" runat="server" />
<asp:DropDownList ID="ddlApplication" runat="server" />
<asp:Literal ID="litUsagePlanBonusMT" runat="server" />
<asp:DropDownList ID="ddlUsagePlanBonusMT" runat="server" />
<asp:Literal ID="litPayDayOption" runat="server" />
<asp:DropDownList ID="ddlPayDayOption" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
