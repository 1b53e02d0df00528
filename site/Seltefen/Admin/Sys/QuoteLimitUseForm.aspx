<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.QuoteLimitUseForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidAAURM_ID" runat="server" />
<asp:Literal ID="litApplication" runat="server" />
<asp:DropDownList ID="ddlApplications" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litMonth" runat="server" />
<asp:DropDownList ID="ddlStartDate" runat="server" />
<asp:DropDownList ID="ddlStartMonths" runat="server" OnSelectedIndexChanged="ddlStartMonths_SelectedIndexChanged" AutoPostBack="true" />
<asp:Literal ID="litQuotaTypePeriodDaily" runat="server" />
<asp:DropDownList ID="ddlQuotaTypePeriodDaily" runat="server" />
<asp:Literal ID="Literal1" runat="server" />
<asp:DropDownList ID="ddlEndDate" runat="server" />
<asp:DropDownList ID="ddlEndMonths" runat="server" OnSelectedIndexChanged="ddlEndMonths_SelectedIndexChanged" AutoPostBack="true" />
<asp:Literal ID="litQuotaTypePeriodMontlhy" runat="server" />
<asp:DropDownList ID="ddlQuotaTypePeriodMontlhy" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<fieldset id="fdsGroupLines_Ins" runat="server"></fieldset>
</asp:Content>
