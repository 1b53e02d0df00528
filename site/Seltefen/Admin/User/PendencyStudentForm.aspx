<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PendencyStudentForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:TextBox ID="txtInscricao" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="Pesquisar" />
    <asp:Button ID="btnLimpar" runat="server" OnClick="btnLimpar_Click" Text="Limpar" />
    <asp:TextBox ID="txtAluno" runat="server" />
    <asp:Panel ID="pnlPendencia" runat="server">
        <asp:DropDownList ID="ddlPendencia" runat="server"></asp:DropDownList>
        <asp:Button ID="btnInserirPend" runat="server" OnClick="btnInserirPend_Click" Text="Inserir pendência" />
        <asp:GridView ID="gdvPendencia" runat="server" AutoGenerateColumns="false" DataKeyNames="USRPD_ID" OnRowEditing="gdvPendencia_RowEditing" OnRowDataBound="gdvPendencia_RowDataBound">
            <Columns>
                <asp:BoundField DataField="PEND_DESCRIPTION" HeaderText="Pendência" />
                <asp:BoundField DataField="USRPD_REGDATE" HeaderText="Data" DataFormatString="{0:dd/MM/yyyy}" />
                <asp:TemplateField>
                    <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" AlternateText="Excluir" CommandName="Edit" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </asp:Panel>
</asp:Content>
