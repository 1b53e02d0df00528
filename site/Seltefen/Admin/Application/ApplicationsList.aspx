<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ApplicationsList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsSearchList" runat="server">
<asp:Literal ID="litCode" runat="server" Text="Code" />
<asp:TextBox ID="txtCode" runat="server" />
<asp:Literal ID="litName" runat="server" Text="Name" />
<asp:TextBox ID="txtName" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
</fieldset>
<%-- A row's select writes "code - name" (cells 0 and 1) into the opener's txtApplication and closes the pop-up. --%>
<asp:DataGrid ID="grdApplications" runat="server" AutoGenerateColumns="false" OnItemCommand="grdApplications_ItemCommand">
  <Columns>
    <asp:BoundColumn DataField="APP_ID" HeaderText="Code" />
    <asp:BoundColumn DataField="APP_DESCSHORT" HeaderText="Name" />
    <asp:ButtonColumn CommandName="SelectRow" Text="Select" />
  </Columns>
</asp:DataGrid>
</asp:Content>
