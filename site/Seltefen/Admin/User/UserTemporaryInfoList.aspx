<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UserTemporaryInfoList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:TextBox ID="txtCard" runat="server" />
    <asp:TextBox ID="txtUTI_DOCUMENTNBR" runat="server" />
    <asp:TextBox ID="txtUTI_DOCUMENTNBR2" runat="server" />
    <asp:TextBox ID="txtUTI_PHONENBR" runat="server" />
    <asp:TextBox ID="txtUTI_BIRTHDATE" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Pesquisar" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" Text="Limpar" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" />
    <asp:GridView ID="grdUserTemporaryInfo" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdUserTemporaryInfo_RowDataBound">
        <Columns>
            <asp:BoundField DataField="CRD_SNR" HeaderText="Cartão" />
            <asp:BoundField DataField="UTI_DOCUMENTNBR" HeaderText="CPF" />
            <asp:BoundField DataField="UTI_DOCUMENTNBR2" HeaderText="RG" />
            <asp:BoundField DataField="UTI_PHONENBR" HeaderText="Telefone" />
            <asp:BoundField DataField="UTI_BIRTHDATE" HeaderText="Nascimento" />
            <asp:TemplateField>
                <ItemTemplate><asp:HyperLink ID="lUserCadLink" runat="server" Text="Cadastro" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
