<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderConditionsFeeList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<p id="pBtnInsert" runat="server"><asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" /></p>
<fieldset>
<asp:TextBox ID="txtID" runat="server" />
<asp:DropDownList ID="ddlModality" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</fieldset>
<%-- RowDataBound formats cells 3-7 by position (interval by the interval type's format, fee, percentage,
     status); Edit reads the id from cell 0; column 8 is shown to who may edit. --%>
<asp:GridView ID="grdProviderConditionsFeeList" runat="server" AutoGenerateColumns="false" OnRowCommand="grdProviderConditionsFeeList_RowCommand" OnRowDataBound="grdProviderConditionsFeeList_RowDataBound">
  <Columns>
    <asp:BoundField DataField="PCF_ID" HeaderText="Id" />
    <asp:BoundField DataField="PC_DESCRIPTION" HeaderText="Modality" />
    <asp:BoundField DataField="PCF_EXTCODE" HeaderText="External id" />
    <asp:BoundField DataField="PCF_INTERVALINI" HeaderText="From" />
    <asp:BoundField DataField="PCF_INTERVALEND" HeaderText="To" />
    <asp:BoundField DataField="PCF_ADMINISTRATIVEFEE" HeaderText="Administrative fee" />
    <asp:BoundField DataField="PCF_PERCENTONREQUEST" HeaderText="Percentage on request" />
    <asp:BoundField DataField="PCF_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
