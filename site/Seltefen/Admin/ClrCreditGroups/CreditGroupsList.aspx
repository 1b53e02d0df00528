<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.CreditGroupsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Insert" />
<asp:Literal ID="litDesc" runat="server" />
<asp:TextBox ID="txtDesc" runat="server" />
<asp:Literal ID="litClassification" runat="server" />
<asp:DropDownList ID="ddlClassification" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:GridView ID="grdCreditGroup" runat="server" AutoGenerateColumns="false" OnRowCommand="grdCreditGroup_RowCommand" OnRowDataBound="grdCreditGroup_RowDataBound">
  <Columns>
    <asp:BoundField DataField="CLRCG_ID" HeaderText="Code" />
    <asp:BoundField DataField="CLRCG_DESC" HeaderText="Description" />
    <asp:BoundField DataField="CLRCCT_DESC" HeaderText="Classification" />
    <asp:BoundField DataField="CLRCG_REGDATE" HeaderText="Date" />
    <asp:BoundField DataField="CLRCG_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
