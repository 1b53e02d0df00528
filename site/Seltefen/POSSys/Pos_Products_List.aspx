<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_Products_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsertPosProduct" runat="server" Text="Insert" OnClick="btnInsertPosProduct_Click" />
<fieldset id="fdsFilterArea" runat="server">
<asp:TextBox ID="txtID" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</fieldset>
<asp:GridView ID="grdPos_Products" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_Products_RowCommand" OnRowDataBound="grdPos_Products_RowDataBound">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PP_CODE") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="PP_CODE" HeaderText="Code" />
    <asp:BoundField DataField="PP_SHORTDESC" HeaderText="Short description" />
    <asp:BoundField DataField="PP_LONGDESC" HeaderText="Description" />
    <asp:BoundField DataField="PP_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PP_CODE") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
