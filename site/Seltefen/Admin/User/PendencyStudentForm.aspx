<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PendencyStudentForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ImageButton ID="imb2" runat="server" />
    <asp:DropDownList ID="ddlPendencia" runat="server"></asp:DropDownList>
    <asp:GridView ID="gdvPendencia" runat="server" OnRowEditing="gdvPendencia_RowEditing" OnRowDataBound="gdvPendencia_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" /></ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <asp:Panel ID="pnlPendencia" runat="server"></asp:Panel>
    <asp:TextBox ID="txtAluno" runat="server" />
    <asp:TextBox ID="txtInscricao" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
    <asp:Button ID="btnInserirPend" runat="server" OnClick="btnInserirPend_Click" />
    <asp:Button ID="btnLimpar" runat="server" OnClick="btnLimpar_Click" />
</asp:Content>
