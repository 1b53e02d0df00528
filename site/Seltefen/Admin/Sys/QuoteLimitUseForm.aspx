<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.QuoteLimitUseForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidAAURM_ID" runat="server" />
<fieldset id="fdsGroupLines_Ins" runat="server">
<asp:Literal ID="litApplication" runat="server" Text="Application" /> <asp:DropDownList ID="ddlApplications" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litMonth" runat="server" Text="Start" /> <asp:DropDownList ID="ddlStartDate" runat="server" />
<asp:DropDownList ID="ddlStartMonths" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStartMonths_SelectedIndexChanged" />
<asp:Literal ID="Literal1" runat="server" Text="End" /> <asp:DropDownList ID="ddlEndDate" runat="server" />
<asp:DropDownList ID="ddlEndMonths" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlEndMonths_SelectedIndexChanged" />
<asp:Literal ID="litQuotaTypePeriodDaily" runat="server" Text="Daily quota" /> <asp:DropDownList ID="ddlQuotaTypePeriodDaily" runat="server" />
<asp:Literal ID="litQuotaTypePeriodMontlhy" runat="server" Text="Monthly quota" /> <asp:DropDownList ID="ddlQuotaTypePeriodMontlhy" runat="server" />
</fieldset>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
