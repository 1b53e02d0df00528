<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ElderlyForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ValidationSummary ID="vsuPage" runat="server" ValidationGroup="Save" />
    <input type="hidden" id="hdnMinAgeDate" runat="server" />
    <input type="hidden" id="hdnMaxAgeDate" runat="server" />
    <input type="hidden" id="hdnSearched" runat="server" />
    <input type="hidden" id="hdnShowSearchMessage" runat="server" />
    <asp:Literal ID="ltlRequerente" runat="server" Text="Requerente" />
    <asp:Label ID="lblNome" runat="server" Text="Nome" />
    <asp:TextBox ID="txtNome" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNome" runat="server" ControlToValidate="txtNome" ValidationGroup="Save" ErrorMessage="Informe o nome" Text="*" />
    <asp:Label ID="lblNascimento" runat="server" Text="Nascimento" />
    <asp:TextBox ID="txtNascimento" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNascimento" runat="server" ControlToValidate="txtNascimento" ValidationGroup="Save" ErrorMessage="Informe o nascimento" Text="*" />
    <asp:Label ID="lblMae" runat="server" Text="Mãe" />
    <asp:TextBox ID="txtMae" runat="server" />
    <asp:Label ID="lblPai" runat="server" Text="Pai" />
    <asp:TextBox ID="txtPai" runat="server" />
    <asp:Label ID="lblCpf" runat="server" Text="CPF" />
    <asp:TextBox ID="txtCpf" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="Pesquisar" />
    <asp:Button ID="btnLimpar" runat="server" OnClick="btnLimpar_Click" Text="Limpar" />
    <asp:Panel ID="pnlPesquisa" runat="server">
        <asp:GridView ID="gdUsuario" runat="server" AutoGenerateColumns="false" DataKeyNames="USR_ID" OnRowEditing="gdUsuario_RowEditing" OnRowCommand="gdUsuario_OnRowCommand">
            <Columns>
                <asp:BoundField DataField="USR_ID" HeaderText="Código" />
                <asp:BoundField DataField="USR_NAME" HeaderText="Nome" />
                <asp:BoundField DataField="USR_NAMEMOTHER" HeaderText="Mãe" />
                <asp:BoundField DataField="USR_BIRTHDATE" HeaderText="Nascimento" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' Text="Selecionar" />
                        <asp:LinkButton ID="lnkCardList" runat="server" CommandName="CardList" CommandArgument='<%# Eval("USR_ID") %>' Text="Cartões" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    </asp:Panel>
    <asp:Label ID="lblSexo" runat="server" Text="Sexo" />
    <asp:DropDownList ID="ddlSexo" runat="server"></asp:DropDownList>
    <asp:Label ID="lblNacionalidade" runat="server" Text="Nacionalidade" />
    <asp:DropDownList ID="ddlNacionalidade" runat="server"></asp:DropDownList>
    <asp:Label ID="lblEstadoCivil" runat="server" Text="Estado civil" />
    <asp:DropDownList ID="ddlEstadoCivil" runat="server"></asp:DropDownList>
    <asp:Literal ID="ltlDoc" runat="server" Text="Documento" />
    <asp:Label ID="lblTipoDoc" runat="server" Text="Tipo" />
    <asp:DropDownList ID="ddlTipoDoc" runat="server"></asp:DropDownList>
    <asp:Label ID="lblOrgao" runat="server" Text="Órgão emissor" />
    <asp:TextBox ID="txtOrgao" runat="server" />
    <asp:Label ID="lblNrDoc" runat="server" Text="Número" />
    <asp:TextBox ID="txtNrDoc" runat="server" />
    <asp:Literal ID="ltlEndereco" runat="server" Text="Endereço" />
    <asp:Label ID="Label1" runat="server" Text="CEP" />
    <asp:TextBox ID="txtCep" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtCep" ValidationGroup="Save" ErrorMessage="Informe o CEP" Text="*" />
    <asp:ImageButton ID="imgCep" runat="server" AlternateText="Buscar CEP" OnClick="imgCep_OnClick" />
    <asp:Label ID="lblEndereco" runat="server" Text="Logradouro" />
    <asp:TextBox ID="txtEndereco" runat="server" />
    <asp:RequiredFieldValidator ID="rfvEndereco" runat="server" ControlToValidate="txtEndereco" ValidationGroup="Save" ErrorMessage="Informe o endereço" Text="*" />
    <asp:Label ID="lblNumero" runat="server" Text="Número" />
    <asp:TextBox ID="txtNumero" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNumero" runat="server" ControlToValidate="txtNumero" ValidationGroup="Save" ErrorMessage="Informe o número" Text="*" />
    <asp:Label ID="lblComplemento" runat="server" Text="Complemento" />
    <asp:TextBox ID="txtComplemento" runat="server" />
    <asp:Label ID="lblCidade" runat="server" Text="Cidade" />
    <asp:DropDownList ID="ddlCidade" runat="server" OnSelectedIndexChanged="ddlCidade_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:Label ID="lblBairro" runat="server" Text="Bairro" />
    <asp:DropDownList ID="ddlBairro" runat="server"></asp:DropDownList>
    <asp:Label ID="lblTelefone" runat="server" Text="Telefone" />
    <asp:TextBox ID="txtAreaTel" runat="server" />
    <asp:TextBox ID="txtTelefone" runat="server" />
    <asp:RequiredFieldValidator ID="rfvTelefone" runat="server" ControlToValidate="txtTelefone" ValidationGroup="Save" ErrorMessage="Informe o telefone" Text="*" />
    <asp:Label ID="lblCelular" runat="server" Text="Celular" />
    <asp:TextBox ID="txtAreaCel" runat="server" />
    <asp:TextBox ID="txtCelular" runat="server" />
    <asp:Label ID="lblEmail" runat="server" Text="E-mail" />
    <asp:TextBox ID="txtEmail" runat="server" />
    <asp:Label ID="lbNrlRegistro" runat="server" Text="Nº do registro" />
    <asp:TextBox ID="txtNrRegistro" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNrRegistro" runat="server" ControlToValidate="txtNrRegistro" ValidationGroup="Save" ErrorMessage="Informe o número do registro" Text="*" />
    <asp:Label ID="lblDtCadastro" runat="server" Text="Data do cadastro" />
    <asp:TextBox ID="txtDtCadastro" runat="server" />
    <asp:RequiredFieldValidator ID="rfvDtCadastro" runat="server" ControlToValidate="txtDtCadastro" ValidationGroup="Save" ErrorMessage="Informe a data do cadastro" Text="*" />
    <asp:Label ID="lblPosto" runat="server" Text="Posto" />
    <asp:DropDownList ID="ddlPosto" runat="server"></asp:DropDownList>
    <asp:Button ID="btnSalvar" runat="server" OnClick="btnSalvar_Click" Text="Salvar" ValidationGroup="Save" />
</asp:Content>
