<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsagePlanBonusList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsertBonus" runat="server" OnClick="btnInsertBonus_Click" Text="Insert" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litId" runat="server" Text="Code" /> <asp:TextBox ID="txtId" runat="server" />
<asp:Literal ID="litValidity" runat="server" Text="Validity" /> <asp:TextBox ID="txtValidityStart" runat="server" />
<asp:Literal ID="litUntil" runat="server" Text="until" /> <asp:TextBox ID="txtValidityEnd" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litUsagePlan" runat="server" Text="Usage plan" /> <asp:DropDownList ID="ddlUsagePlan" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
</fieldset>
<%-- RowDataBound reads the validity start and end from cells 4 and 5 --%>
<asp:GridView ID="grdUsagePlanBonus" runat="server" AutoGenerateColumns="false" OnRowCommand="grdUsagePlanBonus_RowCommand" OnRowDataBound="grdUsagePlanBonus_RowDataBound">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("UPBMT_ID") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="UPBMT_ID" HeaderText="Code" />
    <asp:BoundField DataField="UPBMT_DESC" HeaderText="Description" />
    <asp:BoundField DataField="UPBMT_VALIDITYQTYDAY" HeaderText="Days" />
    <asp:BoundField DataField="UPBMT_VALIDITYSTART" HeaderText="Validity start" />
    <asp:BoundField DataField="UPBMT_VALIDITYEND" HeaderText="Validity end" />
    <asp:BoundField DataField="UPBMT_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("UPBMT_ID") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
