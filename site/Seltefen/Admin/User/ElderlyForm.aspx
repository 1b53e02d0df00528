<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ElderlyForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ValidationSummary ID="vsuPage" runat="server" />
    <asp:Label ID="lblCidade" runat="server" />
    <asp:DropDownList ID="ddlCidade" runat="server" OnSelectedIndexChanged="ddlCidade_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:Literal ID="ltlRequerente" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNome" runat="server" ControlToValidate="txtNome" />
    <asp:Label ID="lblNome" runat="server" />
    <asp:TextBox ID="txtNome" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNascimento" runat="server" ControlToValidate="txtNome" />
    <asp:Label ID="lblNascimento" runat="server" />
    <asp:TextBox ID="txtNascimento" runat="server" />
    <input type="hidden" id="hdnMinAgeDate" runat="server" />
    <input type="hidden" id="hdnMaxAgeDate" runat="server" />
    <input type="hidden" id="hdnSearched" runat="server" />
    <input type="hidden" id="hdnShowSearchMessage" runat="server" />
    <asp:Label ID="lblMae" runat="server" />
    <asp:TextBox ID="txtMae" runat="server" />
    <asp:Label ID="lblPai" runat="server" />
    <asp:TextBox ID="txtPai" runat="server" />
    <asp:Label ID="lblCpf" runat="server" />
    <asp:TextBox ID="txtCpf" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
    <asp:Button ID="btnLimpar" runat="server" OnClick="btnLimpar_Click" />
    <asp:Label ID="lblSexo" runat="server" />
    <asp:DropDownList ID="ddlSexo" runat="server"></asp:DropDownList>
    <asp:Label ID="lblNacionalidade" runat="server" />
    <asp:DropDownList ID="ddlNacionalidade" runat="server"></asp:DropDownList>
    <asp:Label ID="lblEstadoCivil" runat="server" />
    <asp:DropDownList ID="ddlEstadoCivil" runat="server"></asp:DropDownList>
    <asp:Literal ID="ltlDoc" runat="server" />
    <asp:Label ID="lblTipoDoc" runat="server" />
    <asp:DropDownList ID="ddlTipoDoc" runat="server"></asp:DropDownList>
    <asp:Label ID="lblOrgao" runat="server" />
    <asp:TextBox ID="txtOrgao" runat="server" />
    <asp:Label ID="lblNrDoc" runat="server" />
    <asp:TextBox ID="txtNrDoc" runat="server" />
    <asp:Literal ID="ltlEndereco" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtNome" />
    <asp:Label ID="Label1" runat="server" />
    <asp:TextBox ID="txtCep" runat="server" />
    <asp:ImageButton ID="ImageButton1" runat="server" />
    <asp:RequiredFieldValidator ID="rfvEndereco" runat="server" ControlToValidate="txtNome" />
    <asp:Label ID="lblEndereco" runat="server" />
    <asp:TextBox ID="txtEndereco" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNumero" runat="server" ControlToValidate="txtNome" />
    <asp:Label ID="lblNumero" runat="server" />
    <asp:TextBox ID="txtNumero" runat="server" />
    <asp:Label ID="lblComplemento" runat="server" />
    <asp:TextBox ID="txtComplemento" runat="server" />
    <asp:Label ID="lblBairro" runat="server" />
    <asp:DropDownList ID="ddlBairro" runat="server"></asp:DropDownList>
    <asp:RequiredFieldValidator ID="rfvTelefone" runat="server" ControlToValidate="txtNome" />
    <asp:Label ID="lblTelefone" runat="server" />
    <asp:TextBox ID="txtAreaTel" runat="server" />
    <asp:TextBox ID="txtTelefone" runat="server" />
    <asp:Label ID="lblCelular" runat="server" />
    <asp:TextBox ID="txtAreaCel" runat="server" />
    <asp:TextBox ID="txtCelular" runat="server" />
    <asp:Label ID="lblEmail" runat="server" />
    <asp:TextBox ID="txtEmail" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNrRegistro" runat="server" ControlToValidate="txtNome" />
    <asp:Label ID="lbNrlRegistro" runat="server" />
    <asp:TextBox ID="txtNrRegistro" runat="server" />
    <asp:RequiredFieldValidator ID="rfvDtCadastro" runat="server" ControlToValidate="txtNome" />
    <asp:Label ID="lblDtCadastro" runat="server" />
    <asp:TextBox ID="txtDtCadastro" runat="server" />
    <asp:Label ID="lblPosto" runat="server" />
    <asp:DropDownList ID="ddlPosto" runat="server"></asp:DropDownList>
    <asp:GridView ID="gdUsuario" runat="server" OnRowEditing="gdUsuario_RowEditing" OnRowCommand="gdUsuario_OnRowCommand"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Panel ID="pnlPesquisa" runat="server"></asp:Panel>
    <asp:Button ID="btnSalvar" runat="server" OnClick="btnSalvar_Click" />
    <asp:ImageButton ID="imgCep" runat="server" OnClick="imgCep_OnClick" />
</asp:Content>
