<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.EquivalenceValuesList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Insert" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litGroup" runat="server" />
<asp:DropDownList ID="ddlGroup" runat="server" />
<asp:Literal ID="litStartDate" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:GridView ID="grdEquivalenceValues" runat="server" AutoGenerateColumns="false" OnRowCommand="grdEquivalenceValues_RowCommand" OnRowDataBound="grdEquivalenceValues_RowDataBound">
  <Columns>
    <asp:BoundField DataField="CLREV_ID" HeaderText="Code" />
    <asp:BoundField DataField="CLREV_DESC" HeaderText="Description" />
    <asp:BoundField DataField="CLRCG_DESC" HeaderText="Group" />
    <asp:BoundField DataField="CLREV_STARTDATE" HeaderText="Start date" />
    <asp:BoundField DataField="CLREV_STATUS" HeaderText="Status" />
    <asp:BoundField DataField="CLREV_PERCENTAGE" HeaderText="%" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
