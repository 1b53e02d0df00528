<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.WebProductList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litShortDescription" runat="server" />
<asp:TextBox ID="txtShortDescription" runat="server" />
<asp:Literal ID="litIssuer" runat="server" />
<asp:DropDownList ID="ddlIssuer" runat="server" OnSelectedIndexChanged="ddlIssuer_SelectedIndexChanged" AutoPostBack="true" />
<asp:Literal ID="litApplication" runat="server" />
<asp:DropDownList ID="ddlApplication" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Insert" />
<asp:GridView ID="grdWebProduct" runat="server" OnRowCommand="grdWebProduct_RowCommand" OnRowDataBound="grdWebProduct_RowDataBound" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="WPD_ID" HeaderText="Code" />
    <asp:BoundField DataField="WPD_DESC" HeaderText="Description" />
    <asp:BoundField DataField="WPD_SHORTDESC" HeaderText="Short description" />
    <asp:TemplateField HeaderText=""><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("WPD_ID") %>' /><asp:ImageButton ID="imbEdit" runat="server" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' ImageUrl="~/Images/bt_editar.png" /><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("WPD_ID") %>' ImageUrl="~/Images/bt_excluir.png" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
