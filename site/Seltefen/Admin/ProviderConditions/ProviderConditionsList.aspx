<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderConditionsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidSoftwareId" runat="server" />
<asp:HiddenField ID="hdnModulo" runat="server" />
<%-- The list has no insert button in its code: a new condition is made on the form, opened for the same software. --%>
<a id="lnkInsert" href='ProviderConditionsForm.aspx?Software=<%= HttpUtility.UrlEncode(Request.QueryString["Software"]) %>'>Insert</a>
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litDescripition" runat="server" Text="Description" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</fieldset>
<%-- Permissions reads the condition's name from cell 1; RowDataBound adds the software to lnkEdit's link. --%>
<asp:GridView ID="grdProviderConditions" runat="server" AutoGenerateColumns="false" OnRowCommand="grdProviderConditions_RowCommand" OnRowDataBound="grdProviderConditions_RowDataBound">
  <Columns>
    <asp:TemplateField HeaderText="Id"><ItemTemplate>
      <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PC_ID") %>' />
      <asp:HiddenField ID="hidStatus" runat="server" Value='<%# Eval("PC_STATUS") %>' />
      <asp:HyperLink ID="lnkEdit" runat="server" NavigateUrl='<%# "ProviderConditionsForm.aspx?RowEditId=" + Eval("PC_ID") %>' Text='<%# Eval("PC_ID") %>' />
    </ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="PC_DESCRIPTION" HeaderText="Description" />
    <asp:BoundField DataField="PC_PRIORITY" HeaderText="Priority" />
    <asp:BoundField DataField="PC_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DisplayIndex %>' />
      <asp:ImageButton ID="imbPermission" runat="server" ImageUrl="~/Images/icon-permission.gif" ToolTip="Permissions" CommandName="Permissions" CommandArgument='<%# Container.DisplayIndex %>' />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
