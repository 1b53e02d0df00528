<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SAPIntegrationList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litDate" runat="server" />
<asp:TextBox ID="txtDate" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:GridView ID="grdSAPIntegration" runat="server" OnRowCommand="grdSAPIntegration_RowCommand" OnRowDataBound="grdSAPIntegration_RowDataBound" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="SIMT_START" HeaderText="Start" />
    <asp:BoundField DataField="SIMT_END" HeaderText="End" />
    <asp:BoundField DataField="SIMT_SUCCESS" HeaderText="Success" />
    <asp:BoundField DataField="SIMT_ERROR" HeaderText="Errors" />
    <asp:BoundField DataField="SIMT_TOTAL" HeaderText="Total" />
    <asp:BoundField DataField="SIMT_TYPE" HeaderText="Type" />
    <asp:BoundField DataField="SIMT_ARGS" HeaderText="Arguments" />
    <asp:BoundField DataField="SIMT_STATUS" HeaderText="Status" />
    <asp:HyperLinkField DataNavigateUrlFields="SIMT_ID" DataNavigateUrlFormatString="SAPIntegrationDetailsList.aspx?SIMT_ID={0}" Text="Details" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Literal ID="litManualRequestDate" runat="server" />
<asp:Literal ID="litManualRequestVehicles" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
