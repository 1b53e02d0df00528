<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_MainGroups_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:GridView ID="grdPos_MainGroups" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_MainGroups_RowCommand1" OnRowDataBound="grdPos_MainGroups_RowDataBound">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PMG_CODE") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="PMG_CODE" HeaderText="Code" />
    <asp:BoundField DataField="PMG_SHORTDESC" HeaderText="Short description" />
    <asp:BoundField DataField="PMG_LONGDESC" HeaderText="Description" />
    <asp:BoundField DataField="PMG_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PMG_CODE") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<asp:TextBox ID="txtDescription" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:TextBox ID="txtLongDescription" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
</asp:Content>
