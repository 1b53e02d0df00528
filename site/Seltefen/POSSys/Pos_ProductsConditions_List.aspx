<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_ProductsConditions_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsertPosProductsConditions" runat="server" Text="InsertPosProductsConditions" OnClick="btnInsertPosProductsConditions_Click" />
<asp:Literal ID="litID" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:GridView ID="grdPos_ProductsConditions" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdPos_ProductsConditions_DataBound" OnRowCommand="grdPos_ProductsConditions_RowCommand">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PPC_CODE") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="PPC_CODE" HeaderText="Code" />
    <asp:BoundField DataField="PPC_DESCRIPTION" HeaderText="Description" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PPC_CODE") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
