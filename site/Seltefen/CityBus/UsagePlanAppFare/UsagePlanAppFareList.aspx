<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsagePlanAppFareList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsertFare" runat="server" OnClick="btnInsertFare_Click" Text="Insert" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litApplication" runat="server" Text="Application" /> <asp:DropDownList ID="ddlAplication" runat="server" />
<asp:Literal ID="litPeriod" runat="server" Text="Period" /> <asp:TextBox ID="txtStartPeriod" runat="server" />
<asp:Literal ID="litUntil" runat="server" Text="until" /> <asp:TextBox ID="txtEndPeriod" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
</fieldset>
<%-- RowDataBound reads the period from cells 3 and 4 and the fare from cell 5 --%>
<asp:GridView ID="grdUsagePlanAppFare" runat="server" AutoGenerateColumns="false" OnRowCommand="grdUsagePlanAppFare_RowCommand" OnRowDataBound="grdUsagePlanAppFare_RowDataBound">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("UPFRE_ID") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="UPFRE_ID" HeaderText="Code" />
    <asp:BoundField DataField="APP_DESCSHORT" HeaderText="Application" />
    <asp:BoundField DataField="UPFRE_STARTPERIOD" HeaderText="Start" />
    <asp:BoundField DataField="UPFRE_ENDPERIOD" HeaderText="End" />
    <asp:BoundField DataField="UPFRE_FAREVALUE" HeaderText="Fare" />
    <asp:BoundField DataField="UPFRE_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("UPFRE_ID") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
