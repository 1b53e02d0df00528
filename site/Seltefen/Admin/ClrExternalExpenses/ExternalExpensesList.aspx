<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExternalExpensesList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Insert" />
<asp:Literal ID="litPeriod" runat="server" />
<asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Literal ID="LitTransportProvider" runat="server" />
<asp:DropDownList ID="ddlTransportProvider" runat="server" />
<asp:Literal ID="litDate" runat="server" />
<asp:TextBox ID="txtDate" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:GridView ID="grdExternalExpenses" runat="server" AutoGenerateColumns="false" OnRowCommand="grdExternalExpenses_RowCommand" OnRowDataBound="grdExternalExpenses_RowDataBound">
  <Columns>
    <asp:BoundField DataField="CLRC_PERIOD" HeaderText="Period" />
    <asp:BoundField DataField="TP_DESC" HeaderText="Transport provider" />
    <asp:BoundField DataField="CLREE_DATE" HeaderText="Date" />
    <asp:BoundField DataField="CLREE_VALUE" HeaderText="Value" />
    <asp:TemplateField><ItemTemplate>
      <asp:ImageButton ID="imbEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("CLREE_ID") %>' AlternateText="Edit" />
      <asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("CLREE_ID") %>' AlternateText="Delete" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
