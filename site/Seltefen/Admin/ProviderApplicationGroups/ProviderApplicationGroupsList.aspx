<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderApplicationGroupsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:Literal ID="lit_PAG_ID" runat="server" />
<asp:TextBox ID="txtPAG_ID" runat="server" />
<asp:Literal ID="lit_PAG_DESC" runat="server" />
<asp:TextBox ID="txtPAG_DESC" runat="server" />
<asp:Literal ID="Literal1" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:GridView ID="grdProviderAppGroup" runat="server" AutoGenerateColumns="true" OnRowCommand="grdProviderAppGroup_RowCommand" OnRowDataBound="grdProviderAppGroup_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:ImageButton ID="btnEdit" runat="server" CommandName="btnEdit" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
