<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.User.RegistrationHandicappedList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="litName" runat="server" Text="Nome" />
    <asp:TextBox ID="txtName" runat="server" />
    <asp:Label ID="litNameMother" runat="server" Text="Nome da mãe" />
    <asp:TextBox ID="txtNameMother" runat="server" />
    <asp:Label ID="litBirthDate" runat="server" Text="Data de nascimento" />
    <asp:TextBox ID="txtBirthDate" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Pesquisar" />
    <asp:GridView ID="grdHistory" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdHistory_RowDataBound" OnRowCommand="grdHistory_RowCommand">
        <Columns>
            <asp:BoundField DataField="USR_ID" HeaderText="Código" />
            <asp:BoundField DataField="USR_NAME" HeaderText="Nome" />
            <asp:BoundField DataField="USR_NAMEMOTHER" HeaderText="Nome da mãe" />
            <asp:BoundField DataField="USR_BIRTHDATE" HeaderText="Data de nascimento" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:TemplateField>
                <ItemTemplate><asp:ImageButton ID="imgSelect" runat="server" AlternateText="Recadastrar" CommandName="SelectRow" CommandArgument='<%# Eval("USR_ID") %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
