<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DeviceSupplierList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<fieldset>
Code <asp:TextBox ID="txtDSU_CODE" runat="server" />
Name <asp:TextBox ID="txtDSU_NAME" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</fieldset>
<asp:GridView ID="grdDeviceSupplier" runat="server" AutoGenerateColumns="false" OnRowCommand="grdDeviceSupplier_RowCommand" OnRowDataBound="grdDeviceSupplier_RowDataBound">
  <Columns>
    <asp:BoundField DataField="DSU_CODE" HeaderText="Code" />
    <asp:BoundField DataField="DSU_NAME" HeaderText="Name" />
    <asp:BoundField DataField="DSU_STATUS" HeaderText="Status" />
    <asp:BoundField DataField="DSU_REGDATE" HeaderText="Registered" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="btnEdit" runat="server" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' AlternateText="Edit" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
