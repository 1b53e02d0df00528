<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderApplicationGroupsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="lit_PAG_DESC" runat="server" />
<asp:TextBox ID="txtPAG_DESC" runat="server" />
<asp:Literal ID="Lit_PAG_STATUS" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnPAG" runat="server" Text="PAG" OnClick="btnPAG_Click" />
<asp:Literal ID="lit_APP_DESCSHORT" runat="server" />
<asp:DropDownList ID="ddlAPP_DESCSHORT" runat="server" />
<asp:Literal ID="lit_PAGAPP_PRIORITYORDER" runat="server" />
<asp:TextBox ID="txtPAGAPP_PRIORITYORDER" runat="server" />
<asp:Button ID="btnAPP" runat="server" Text="APP" OnClick="btnAPP_Click" />
<asp:GridView ID="grdProviderAppGroup" runat="server" AutoGenerateColumns="true" OnRowCommand="grdProviderAppGroup_RowCommand" OnRowDataBound="grdProviderAppGroup_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:HiddenField ID="hidRowPagAppId" runat="server" />
<asp:HiddenField ID="hidRowAppId" runat="server" />
<asp:ImageButton ID="btnDelete" runat="server" CommandName="btnDelete" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<asp:Panel ID="pnlInsertApp" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
