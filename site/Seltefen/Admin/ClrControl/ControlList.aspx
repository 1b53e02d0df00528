<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ControlList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Insert" />
<asp:Literal ID="litPeriod" runat="server" />
<asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:GridView ID="grdControls" runat="server" AutoGenerateColumns="false" OnRowCommand="grdControls_RowCommand" OnRowDataBound="grdControls_RowDataBound">
  <Columns>
    <asp:BoundField DataField="CLRC_ID" HeaderText="Code" />
    <asp:BoundField DataField="CLRC_PERIOD" HeaderText="Period" />
    <asp:BoundField DataField="CLRC_STARTDATE" HeaderText="Start date" />
    <asp:BoundField DataField="CLRC_ENDDATE" HeaderText="End date" />
    <asp:BoundField DataField="CLRC_STATUS" HeaderText="Status" />
    <asp:BoundField DataField="CLRC_REGDATE" HeaderText="Date" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
