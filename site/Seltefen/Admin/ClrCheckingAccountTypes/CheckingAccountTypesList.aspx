<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.CheckingAccountTypesList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:TextBox ID="txtDescription" runat="server" />
<asp:DropDownList ID="ddlDebitCredit" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:GridView ID="grdCheckingAccountTypes" runat="server" AutoGenerateColumns="false" OnRowCommand="grdCheckingAccountTypes_RowCommand" OnRowDataBound="grdCheckingAccountTypes_RowDataBound">
  <Columns>
    <asp:BoundField DataField="CLRCAT_ID" HeaderText="Code" />
    <asp:BoundField DataField="CLRCAT_DESC" HeaderText="Description" />
    <asp:BoundField DataField="CLRCAT_DEBITCREDIT" HeaderText="Debit/Credit" />
    <asp:BoundField DataField="CLRCAT_STATUS" HeaderText="Status" />
    <asp:BoundField DataField="CLRCAT_REGDATE" HeaderText="Date" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Insert" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
