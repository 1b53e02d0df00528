<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SAPIntegrationDetailsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litStart" runat="server" />
<asp:Literal ID="litStartValue" runat="server" />
<asp:Literal ID="litSuccess" runat="server" />
<asp:Literal ID="litSuccessValue" runat="server" />
<asp:Literal ID="litEnd" runat="server" />
<asp:Literal ID="litEndValue" runat="server" />
<asp:Literal ID="litError" runat="server" />
<asp:Literal ID="litErrorValue" runat="server" />
<asp:Literal ID="litDuration" runat="server" />
<asp:Literal ID="litDurationValue" runat="server" />
<asp:Literal ID="litTotal" runat="server" />
<asp:Literal ID="litTotalValue" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<asp:GridView ID="grdSAPIntegrationDetails" runat="server" OnRowCommand="grdSAPIntegrationDetails_RowCommand" OnRowDataBound="grdSAPIntegrationDetails_RowDataBound" AutoGenerateColumns="true" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
