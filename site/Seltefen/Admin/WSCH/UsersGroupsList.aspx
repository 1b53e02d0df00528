<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschUsersGroupsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
<asp:Literal ID="litDesc" runat="server" Text="Descrição" /> <asp:TextBox ID="txtDesc" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filtrar" OnClick="btnFilter_Click" />
<asp:Button ID="btnInsert" runat="server" Text="Novo" OnClick="btnInsert_Click" />
</fieldset>
<asp:GridView ID="grdGroups" runat="server" AutoGenerateColumns="false" OnRowCommand="grdGroups_RowCommand">
  <Columns>
    <asp:BoundField DataField="SG_GROUPID" HeaderText="Código" />
    <asp:BoundField DataField="SG_DESC" HeaderText="Descrição" />
    <asp:BoundField DataField="SG_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:LinkButton ID="lnkPermission" runat="server" CommandName="PermissionRow" CommandArgument='<%# Eval("SG_GROUPID") %>' Text="Permissões" />
      <asp:LinkButton ID="lnkDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("SG_GROUPID") %>' Text="Excluir" OnClientClick="return confirm('Excluir o grupo?');" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
