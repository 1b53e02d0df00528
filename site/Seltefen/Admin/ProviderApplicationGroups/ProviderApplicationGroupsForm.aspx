<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderApplicationGroupsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsMainForm" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="lit_PAG_DESC" runat="server" Text="Description" />
<asp:TextBox ID="txtPAG_DESC" runat="server" />
<asp:Literal ID="Lit_PAG_STATUS" runat="server" Text="Status" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnPAG" runat="server" OnClick="btnPAG_Click" />
</fieldset>
<%-- The group's applications, once the group is saved. Alter and Exclude read the priority from cell 1. --%>
<asp:Panel ID="pnlInsertApp" runat="server" Visible="false">
<asp:Literal ID="lit_APP_DESCSHORT" runat="server" Text="Application" />
<asp:DropDownList ID="ddlAPP_DESCSHORT" runat="server" />
<asp:Literal ID="lit_PAGAPP_PRIORITYORDER" runat="server" Text="Priority" />
<asp:TextBox ID="txtPAGAPP_PRIORITYORDER" runat="server" />
<asp:Button ID="btnAPP" runat="server" OnClick="btnAPP_Click" />
<asp:GridView ID="grdProviderAppGroup" runat="server" AutoGenerateColumns="false" OnRowCommand="grdProviderAppGroup_RowCommand" OnRowDataBound="grdProviderAppGroup_RowDataBound">
  <Columns>
    <asp:BoundField DataField="APP_DESCSHORT" HeaderText="Application" />
    <asp:BoundField DataField="PAGAPP_PRIORITYORDER" HeaderText="Priority" />
    <asp:TemplateField><ItemTemplate>
      <asp:HiddenField ID="hidRowPagAppId" runat="server" Value='<%# Eval("PAGAPP_ID") %>' />
      <asp:HiddenField ID="hidRowAppId" runat="server" Value='<%# Eval("APP_ID") %>' />
      <asp:ImageButton ID="btnAlter" runat="server" ImageUrl="~/Images/icon-edit.gif" ToolTip="Alter" CommandName="Alter" CommandArgument='<%# Container.DisplayIndex %>' />
      <asp:ImageButton ID="btnDelete" runat="server" ImageUrl="~/Images/icon-delete.gif" ToolTip="Exclude" CommandName="Exclude" CommandArgument='<%# Container.DisplayIndex %>' />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
</asp:Panel>
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
