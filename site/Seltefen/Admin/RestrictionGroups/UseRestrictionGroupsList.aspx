<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UseRestrictionGroupsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litID" runat="server" Text="Id" /> <asp:TextBox ID="txtID" runat="server" />
<asp:Literal ID="litDescription" runat="server" Text="Description" /> <asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
</fieldset>
<asp:GridView ID="grdUseRestrictionGroups" runat="server" AutoGenerateColumns="false" OnRowCommand="grdUseRestrictionGroups_RowCommand" OnRowDataBound="grdUseRestrictionGroups_RowDataBound">
  <Columns>
    <asp:BoundField DataField="URG_ID" HeaderText="Id" />
    <asp:BoundField DataField="URG_DESC" HeaderText="Description" />
    <asp:BoundField DataField="URG_REGDATE" HeaderText="Registered" />
    <asp:BoundField DataField="URG_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("URG_ID") %>' />
      <asp:HiddenField ID="hidStatus" runat="server" Value='<%# Eval("URG_STATUS") %>' />
      <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' Text="Edit" />
      <asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DataItemIndex %>' />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
