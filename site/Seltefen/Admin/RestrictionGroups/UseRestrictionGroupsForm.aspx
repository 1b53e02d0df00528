<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UseRestrictionGroupsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<fieldset id="fdsMainForm" runat="server">
<asp:Literal ID="litID" runat="server" Text="Id" /> <asp:TextBox ID="txtID" runat="server" />
<asp:Literal ID="litDescription" runat="server" Text="Description" /> <asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
</fieldset>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<asp:Panel ID="pnlTabs" runat="server">
<asp:Literal ID="litTabName" runat="server" Text="Restrictions" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litPeriodUseType" runat="server" Text="Period" /> <asp:DropDownList ID="ddlPeriodUseType" runat="server" />
<asp:Literal ID="litLimit" runat="server" Text="Limit" /> <asp:TextBox ID="txtLimit" runat="server" />
<asp:Button ID="btnInsertRestriction" runat="server" Text="Insert restriction" OnClick="btnInsertRestriction_Click" />
</fieldset>
<asp:GridView ID="grdRestrictions" runat="server" AutoGenerateColumns="false" OnRowCommand="grdRestrictions_RowCommand" OnRowDataBound="grdRestrictions_RowDataBound">
  <Columns>
    <asp:BoundField DataField="PUT_ID" HeaderText="Period" />
    <asp:BoundField DataField="PUT_DESC" HeaderText="Description" />
    <asp:BoundField DataField="URGPUT_PERUSELIMIT" HeaderText="Limit" />
    <asp:BoundField DataField="URGPUT_REGDATE" HeaderText="Registered" />
    <asp:BoundField DataField="URGPUT_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("URGPUT_ID") %>' />
      <asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DataItemIndex %>' />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
</asp:Panel>
</asp:Content>
