<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderApplicationGroupsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="lit_PAG_ID" runat="server" Text="Id" />
<asp:TextBox ID="txtPAG_ID" runat="server" />
<asp:Literal ID="lit_PAG_DESC" runat="server" Text="Description" />
<asp:TextBox ID="txtPAG_DESC" runat="server" />
<asp:Literal ID="Literal1" runat="server" Text="Status" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</fieldset>
<%-- RowDataBound writes id, description and status into cells 0-2; Edit sends them to the form. --%>
<asp:GridView ID="grdProviderAppGroup" runat="server" AutoGenerateColumns="false" OnRowCommand="grdProviderAppGroup_RowCommand" OnRowDataBound="grdProviderAppGroup_RowDataBound">
  <Columns>
    <asp:BoundField DataField="PAG_ID" HeaderText="Id" />
    <asp:BoundField DataField="PAG_DESC" HeaderText="Description" />
    <asp:BoundField DataField="PAG_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:ImageButton ID="btnEdit" runat="server" ImageUrl="~/Images/icon-edit.gif" ToolTip="Edit" CommandName="Edit" CommandArgument='<%# Container.DisplayIndex %>' />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
