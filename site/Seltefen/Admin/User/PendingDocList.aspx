<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PendingDocList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:TextBox ID="txtPEND_DESCRIPTION" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Pesquisar" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Incluir" />
    <asp:GridView ID="gvPendingDoc" runat="server" AutoGenerateColumns="false" OnRowCommand="gvPendingDoc_RowCommand" OnRowDataBound="gvPendingDoc_RowDataBound">
        <Columns>
            <asp:BoundField DataField="PEND_ID" HeaderText="Código" />
            <asp:BoundField DataField="PEND_DESCRIPTION" HeaderText="Descrição" />
            <asp:BoundField DataField="PEND_STATUS" HeaderText="Status" />
            <asp:TemplateField>
                <ItemTemplate><asp:ImageButton ID="btnEdit" runat="server" AlternateText="Alterar" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
