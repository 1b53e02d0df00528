<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.CondomínioList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:TextBox ID="txtDesc" runat="server" />
    <asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" Text="Pesquisar" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" />
    <asp:GridView ID="grdCondo" runat="server" AutoGenerateColumns="false" OnRowCommand="grdImages_RowCommand" OnRowDataBound="grdImages_RowDataBound">
        <Columns>
            <asp:BoundField DataField="CND_ID" HeaderText="Código" />
            <asp:BoundField DataField="CND_DESC" HeaderText="Nome" />
            <asp:BoundField DataField="CND_STATUS" HeaderText="Status" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("CND_ID") %>' />
                    <asp:HiddenField ID="hidRowDesc" runat="server" Value='<%# Eval("CND_DESC") %>' />
                    <asp:HiddenField ID="hidStatus" runat="server" Value='<%# Eval("CND_STATUS") %>' />
                    <asp:ImageButton ID="btnAlter" runat="server" AlternateText="Alterar" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' />
                    <asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DataItemIndex %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
