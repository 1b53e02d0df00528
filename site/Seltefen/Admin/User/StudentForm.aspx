<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.StudentForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblInscricao" runat="server" Text="Inscrição" />
    <asp:TextBox ID="txtInscricao" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="Pesquisar" />
    <asp:Button ID="btnLimpar" runat="server" OnClick="btnLimpar_Click" Text="Limpar" />
    <asp:Literal ID="ltlDadosAluno" runat="server" Text="Dados do aluno" />
    <asp:ValidationSummary ID="vsuPage" runat="server" ValidationGroup="Save" />
    <asp:Label ID="lblChave" runat="server" Text="Chave" />
    <asp:TextBox ID="txtChave" runat="server" ReadOnly="true" />
    <asp:Label ID="lblCodUsuario" runat="server" Text="Código do usuário" />
    <asp:TextBox ID="txtCodUsuario" runat="server" ReadOnly="true" />
    <asp:Image ID="imgPhoto" runat="server" ImageUrl="../../../Images/noPhoto.png" />
    <asp:FileUpload ID="fUpload" runat="server" />
    <asp:Button ID="btnUpload" runat="server" OnClick="btnUpload_Click" Text="Enviar foto" />
    <asp:Label ID="lblCidade" runat="server" Text="Cidade" />
    <asp:DropDownList ID="ddlCidade" runat="server" OnSelectedIndexChanged="ddlCidade_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:CompareValidator ID="cpvCity" runat="server" ControlToValidate="ddlCidade" Operator="NotEqual" ValueToCompare="-1" ValidationGroup="Save" ErrorMessage="Selecione uma cidade" Text="*" />
    <asp:Label ID="lblAno" runat="server" Text="Ano" />
    <asp:TextBox ID="txtAno" runat="server" />
    <asp:Label ID="lblEscola" runat="server" Text="Escola" />
    <asp:TextBox ID="txtEscola" runat="server" />
    <asp:Label ID="lblAluno" runat="server" Text="Aluno" />
    <asp:TextBox ID="txtAluno" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNome" runat="server" ControlToValidate="txtAluno" ValidationGroup="Save" ErrorMessage="Informe o nome" Text="*" />
    <asp:Label ID="lblSexo" runat="server" Text="Sexo" />
    <asp:DropDownList ID="ddlSexo" runat="server"></asp:DropDownList>
    <asp:Label ID="lblNascimento" runat="server" Text="Nascimento" />
    <asp:TextBox ID="txtNascimento" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNascimento" runat="server" ControlToValidate="txtNascimento" ValidationGroup="Save" ErrorMessage="Informe o nascimento" Text="*" />
    <asp:Label ID="lblDataFoto" runat="server" Text="Data da foto" />
    <asp:TextBox ID="txtDataFoto" runat="server" ReadOnly="true" />
    <asp:Label ID="lblDataFinger" runat="server" Text="Data da digital" />
    <asp:TextBox ID="txtDataFinger" runat="server" ReadOnly="true" />
    <asp:Label ID="lblNomeEscola" runat="server" Text="Nome (escola)" />
    <asp:TextBox ID="txtNomeEscola" runat="server" ReadOnly="true" />
    <asp:Label ID="lblNascimentoEscola" runat="server" Text="Nascimento (escola)" />
    <asp:TextBox ID="txtNascimentoEscola" runat="server" ReadOnly="true" />
    <asp:Label ID="lblMae" runat="server" Text="Mãe" />
    <asp:TextBox ID="txtMae" runat="server" />
    <asp:Label ID="lblMaeEscola" runat="server" Text="Mãe (escola)" />
    <asp:TextBox ID="txtMaeEscola" runat="server" ReadOnly="true" />
    <asp:Label ID="lblPai" runat="server" Text="Pai" />
    <asp:TextBox ID="txtPai" runat="server" />
    <asp:Label ID="lblCpf" runat="server" Text="CPF" />
    <asp:TextBox ID="txtCpf" runat="server" />
    <asp:RequiredFieldValidator ID="rfvCPF" runat="server" ControlToValidate="txtCpf" ValidationGroup="Save" ErrorMessage="Informe o CPF" Text="*" />
    <asp:Label ID="lblRg" runat="server" Text="RG" />
    <asp:TextBox ID="txtRg" runat="server" />
    <asp:RequiredFieldValidator ID="rfvRG" runat="server" ControlToValidate="txtRg" ValidationGroup="Save" ErrorMessage="Informe o RG" Text="*" />
    <asp:Label ID="lblOrgao" runat="server" Text="Órgão emissor" />
    <asp:TextBox ID="txtOrgao" runat="server" />
    <asp:Label ID="lblEndereco" runat="server" Text="Endereço" />
    <asp:TextBox ID="txtEndereco" runat="server" />
    <asp:RequiredFieldValidator ID="rfvEndereco" runat="server" ControlToValidate="txtEndereco" ValidationGroup="Save" ErrorMessage="Informe o endereço" Text="*" />
    <asp:Label ID="lblNumero" runat="server" Text="Número" />
    <asp:TextBox ID="txtNumero" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNumero" runat="server" ControlToValidate="txtNumero" ValidationGroup="Save" ErrorMessage="Informe o número" Text="*" />
    <asp:Label ID="lblBairro" runat="server" Text="Bairro" />
    <asp:DropDownList ID="ddlBairro" runat="server"></asp:DropDownList>
    <asp:Label ID="lblComplemento" runat="server" Text="Complemento" />
    <asp:TextBox ID="txtComplemento" runat="server" />
    <asp:Label ID="lblCep" runat="server" Text="CEP" />
    <asp:TextBox ID="txtCep" runat="server" />
    <asp:RequiredFieldValidator ID="rfvCep" runat="server" ControlToValidate="txtCep" ValidationGroup="Save" ErrorMessage="Informe o CEP" Text="*" />
    <asp:ImageButton ID="imgCep" runat="server" AlternateText="Buscar CEP" OnClick="imgCep_OnClick" />
    <asp:Button ID="btnSalvar" runat="server" OnClick="btnSalvar_Click" Text="Salvar" Enabled="false" ValidationGroup="Save" />
    <asp:GridView ID="gdvHistory" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="STL_DATE" HeaderText="Data" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="STL_SITUACAO" HeaderText="Situação" />
            <asp:BoundField DataField="SU_LOGINNAME" HeaderText="Usuário" />
        </Columns>
    </asp:GridView>
    <asp:GridView ID="gdvPendencia" runat="server" AutoGenerateColumns="false" DataKeyNames="USRPD_ID" OnRowEditing="gdvPendencia_RowEditing" OnRowDataBound="gdvPendencia_RowDataBound">
        <Columns>
            <asp:BoundField DataField="PEND_DESCRIPTION" HeaderText="Pendência" />
            <asp:TemplateField>
                <ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" AlternateText="Excluir" CommandName="Edit" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
