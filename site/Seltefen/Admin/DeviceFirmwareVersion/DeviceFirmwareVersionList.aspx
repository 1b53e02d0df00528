<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DeviceFirmwareVersionList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litDVT_ID" runat="server" Text="Device type" /> <asp:DropDownList ID="ddlDVT_ID" runat="server" />
<asp:Literal ID="litDSU_CODE" runat="server" Text="Supplier" /> <asp:DropDownList ID="ddlDSU_CODE" runat="server" />
<asp:Literal ID="litDFV_VERSION" runat="server" Text="Version" /> <asp:TextBox ID="txtDFV_VERSION" runat="server" />
<asp:Literal ID="litDFV_DATESTART" runat="server" Text="Start" /> <asp:TextBox ID="txtDFV_DATESTART" runat="server" />
<asp:Literal ID="litDFV_DATEEND" runat="server" Text="End" /> <asp:TextBox ID="txtDFV_DATEEND" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</fieldset>
<%-- columns in the order of DeviceFirmwareVersionList.GridUseControls --%>
<asp:GridView ID="grdDeviceFirmwareVersion" runat="server" AutoGenerateColumns="false" OnRowCommand="grdDeviceFirmwareVersion_RowCommand" OnRowDataBound="grdDeviceFirmwareVersion_RowDataBound">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="btnEdit" runat="server" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' AlternateText="Edit" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="DFV_ID" HeaderText="Id" />
    <asp:BoundField DataField="DVT_DESC" HeaderText="Device type" />
    <asp:BoundField DataField="DSU_NAME" HeaderText="Supplier" />
    <asp:BoundField DataField="DFV_VERSION" HeaderText="Version" />
    <asp:BoundField DataField="DFV_DATESTART" HeaderText="Start" />
    <asp:BoundField DataField="DFV_DATEEND" HeaderText="End" />
    <asp:BoundField DataField="DFV_STATUS" HeaderText="Status" />
    <asp:BoundField DataField="DFV_REGDATE" HeaderText="Registered" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
