<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Scm_DeviceTypes_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsertdeviceType" runat="server" Text="Insert" OnClick="btnInsertdeviceType_Click" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litID" runat="server" Text="Code" /> <asp:TextBox ID="txtDeviceTypeID" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litDescription" runat="server" Text="Description" /> <asp:TextBox ID="txtDescription" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</fieldset>
<%-- RowDataBound hides cell 0 and writes the status text into cell 3 --%>
<asp:GridView ID="grdScmDeviceTypes" runat="server" AutoGenerateColumns="false" OnRowCommand="grdScmDeviceTypes_RowCommand1" OnRowDataBound="grdScmDeviceTypes_RowDataBound">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("SDT_ID") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="SDT_ID" HeaderText="Code" />
    <asp:BoundField DataField="SDT_DESC" HeaderText="Description" />
    <asp:BoundField DataField="SDT_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("SDT_ID") %>' Text="Delete" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
