<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PendingDocList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:GridView ID="gvPendingDoc" runat="server" OnRowCommand="gvPendingDoc_RowCommand" OnRowDataBound="gvPendingDoc_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate><asp:ImageButton ID="btnEdit" runat="server" /></ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <asp:TextBox ID="txtPEND_DESCRIPTION" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
</asp:Content>
