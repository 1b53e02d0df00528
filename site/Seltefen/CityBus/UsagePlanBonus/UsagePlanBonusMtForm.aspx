<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsagePlanBonusMtForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<fieldset id="fdsMainForm" runat="server">
<asp:Literal ID="litDescription" runat="server" Text="Description" /> <asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litPlanBonus" runat="server" Text="Usage plan" /> <asp:DropDownList ID="ddlPlanBonus" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litValidityQtyDay" runat="server" Text="Days" /> <asp:TextBox ID="txtValidityQtyDay" runat="server" />
<asp:Literal ID="litValidity" runat="server" Text="Validity" /> <asp:TextBox ID="txtValidityStart" runat="server" />
<asp:Literal ID="litUntil" runat="server" Text="until" /> <asp:TextBox ID="txtValidityEnd" runat="server" />
</fieldset>
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<asp:Button ID="btnNewRangeBonus" runat="server" OnClick="btnNewRangeBonus_Click" Text="New range" />
<%-- RowDataBound formats the return value of cell 3 by the range's value type --%>
<asp:GridView ID="grdRangeBonus" runat="server" AutoGenerateColumns="false" OnRowCommand="grdRangeBonus_RowCommand" OnRowDataBound="grdRangeBonus_RowDataBound">
  <Columns>
    <asp:BoundField DataField="UPBDT_DESC" HeaderText="Description" />
    <asp:BoundField DataField="UPBDT_MINVALUE" HeaderText="From" />
    <asp:BoundField DataField="UPBDT_MAXVALUE" HeaderText="To" />
    <asp:BoundField DataField="UPBDT_RETURNVALUE" HeaderText="Return" />
    <asp:BoundField DataField="UPBRT_DESC" HeaderText="Reference" />
    <asp:BoundField DataField="UPBRVT_DESC" HeaderText="Value type" />
    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("UPBDT_ID") %>' /></ItemTemplate></asp:TemplateField>
    <asp:ButtonField CommandName="Edit" Text="Edit" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("UPBDT_ID") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
