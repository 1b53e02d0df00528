<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschPasswordGeneratorList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hdnAppPath" runat="server" />
<fieldset>
Cidade <asp:DropDownList ID="ddlCidade" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCidade_OnSelectedIndexChanged"></asp:DropDownList>
Escola <select id="ddlNameSchool" runat="server"></select>
<asp:Button ID="btnFilter" runat="server" Text="Filtrar" OnClick="btnFilter_Click" />
<asp:Button ID="btnPassGenerationAll" runat="server" Text="Gerar todas as senhas" OnClick="btnPassGenerationAll_Click" OnClientClick="return confirm('Gerar novas senhas para todos os operadores?');" />
<asp:Button ID="btnBlockPeriod" runat="server" Text="Bloquear usuários" OnClick="btnBlockPeriod_Click" OnClientClick="return confirm('Bloquear os usuários?');" />
<asp:Button ID="btnExportar" runat="server" Text="Exportar" OnClick="btnExportar_Click" />
</fieldset>
<asp:GridView ID="grdSendMails" runat="server" AutoGenerateColumns="false" DataKeyNames="PRV_ID" OnRowCommand="grdSendMails_RowCommand" OnRowDataBound="grdSendMails_RowDataBound">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkRow" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="PRV_DESC" HeaderText="Escola" />
    <asp:BoundField DataField="CIT_DESC" HeaderText="Cidade" />
    <asp:BoundField DataField="PRO_NAME" HeaderText="Nome" />
    <asp:BoundField DataField="PRO_LOGIN" HeaderText="Login" />
    <asp:BoundField DataField="PRO_PASSWORD_DECODE" HeaderText="Senha" />
    <asp:BoundField DataField="PRO_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:LinkButton ID="lnkSendMail" runat="server" CommandName="SendMail" CommandArgument='<%# Eval("PRV_ID") %>' Text="Enviar e-mail" />
      <asp:LinkButton ID="lnkUnblock" runat="server" CommandName="Unblock" CommandArgument='<%# Eval("PRV_ID") %>' Text="Desbloquear" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnPassGeneration" runat="server" Text="Gerar senha" OnClick="btnPassGeneration_Click" />
</asp:Content>
