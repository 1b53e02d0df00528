<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.StudentForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblInscricao" runat="server" />
    <asp:TextBox ID="txtInscricao" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
    <asp:Button ID="btnLimpar" runat="server" OnClick="btnLimpar_Click" />
    <asp:Literal ID="ltlDadosAluno" runat="server" />
    <asp:ValidationSummary ID="vsuPage" runat="server" />
    <asp:Label ID="lblChave" runat="server" />
    <asp:Label ID="lblCodUsuario" runat="server" />
    <asp:CompareValidator ID="cpvCity" runat="server" ControlToValidate="txtInscricao" />
    <asp:Label ID="lblCidade" runat="server" />
    <asp:Label ID="lblAno" runat="server" />
    <asp:Image ID="imgPhoto" runat="server" />
    <asp:FileUpload ID="fUpload" runat="server" />
    <asp:Button ID="btnUpload" runat="server" OnClick="btnUpload_Click" />
    <asp:TextBox ID="txtChave" runat="server" />
    <asp:TextBox ID="txtCodUsuario" runat="server" />
    <asp:DropDownList ID="ddlCidade" runat="server" OnSelectedIndexChanged="ddlCidade_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:TextBox ID="txtAno" runat="server" />
    <asp:Label ID="lblEscola" runat="server" />
    <asp:TextBox ID="txtEscola" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNome" runat="server" ControlToValidate="txtInscricao" />
    <asp:Label ID="lblAluno" runat="server" />
    <asp:Label ID="lblSexo" runat="server" />
    <asp:TextBox ID="txtAluno" runat="server" />
    <asp:DropDownList ID="ddlSexo" runat="server"></asp:DropDownList>
    <asp:RequiredFieldValidator ID="rfvNascimento" runat="server" ControlToValidate="txtInscricao" />
    <asp:Label ID="lblNascimento" runat="server" />
    <asp:Label ID="lblDataFoto" runat="server" />
    <asp:Label ID="lblDataFinger" runat="server" />
    <asp:TextBox ID="txtNascimento" runat="server" />
    <asp:TextBox ID="txtDataFoto" runat="server" />
    <asp:TextBox ID="txtDataFinger" runat="server" />
    <asp:Label ID="lblNomeEscola" runat="server" />
    <asp:Label ID="lblNascimentoEscola" runat="server" />
    <asp:TextBox ID="txtNomeEscola" runat="server" />
    <asp:TextBox ID="txtNascimentoEscola" runat="server" />
    <asp:Label ID="lblMae" runat="server" />
    <asp:Label ID="lblMaeEscola" runat="server" />
    <asp:TextBox ID="txtMae" runat="server" />
    <asp:TextBox ID="txtMaeEscola" runat="server" />
    <asp:Label ID="lblPai" runat="server" />
    <asp:TextBox ID="txtPai" runat="server" />
    <asp:RequiredFieldValidator ID="rfvCPF" runat="server" ControlToValidate="txtInscricao" />
    <asp:Label ID="lblCpf" runat="server" />
    <asp:RequiredFieldValidator ID="rfvRG" runat="server" ControlToValidate="txtInscricao" />
    <asp:Label ID="lblRg" runat="server" />
    <asp:Label ID="lblOrgao" runat="server" />
    <asp:TextBox ID="txtCpf" runat="server" />
    <asp:TextBox ID="txtRg" runat="server" />
    <asp:TextBox ID="txtOrgao" runat="server" />
    <asp:RequiredFieldValidator ID="rfvEndereco" runat="server" ControlToValidate="txtInscricao" />
    <asp:Label ID="lblEndereco" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNumero" runat="server" ControlToValidate="txtInscricao" />
    <asp:Label ID="lblNumero" runat="server" />
    <asp:Label ID="lblBairro" runat="server" />
    <asp:TextBox ID="txtEndereco" runat="server" />
    <asp:TextBox ID="txtNumero" runat="server" />
    <asp:DropDownList ID="ddlBairro" runat="server"></asp:DropDownList>
    <asp:RequiredFieldValidator ID="rfvCep" runat="server" ControlToValidate="txtInscricao" />
    <asp:Label ID="lblCep" runat="server" />
    <asp:Label ID="lblComplemento" runat="server" />
    <asp:TextBox ID="txtCep" runat="server" />
    <asp:ImageButton ID="imgCep" runat="server" OnClick="imgCep_OnClick" />
    <asp:TextBox ID="txtComplemento" runat="server" />
    <asp:Button ID="btnSalvar" runat="server" OnClick="btnSalvar_Click" />
    <asp:GridView ID="gdvHistory" runat="server">
        <Columns><asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnEdit" runat="server" /></ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <asp:GridView ID="gdvPendencia" runat="server" OnRowEditing="gdvPendencia_RowEditing" OnRowDataBound="gdvPendencia_RowDataBound"></asp:GridView>
</asp:Content>
