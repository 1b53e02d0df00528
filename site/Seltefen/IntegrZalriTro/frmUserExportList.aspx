<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmUserExportList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
Arquivo <asp:TextBox ID="txtUsrebFileName" runat="server" ReadOnly="true" />
Lote <asp:TextBox ID="txtUsrebExtCode" runat="server" ReadOnly="true" />
Registros <asp:TextBox ID="txtUsrebRegQty" runat="server" ReadOnly="true" />
Data <asp:TextBox ID="txtUsrebRegDate" runat="server" ReadOnly="true" />
</fieldset>
<asp:GridView ID="gvUserExport" runat="server" OnRowDataBound="gvUserExport_RowDataBound" OnRowCommand="gvUserExport_RowCommand" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="USRE_ID" HeaderText="Id" />
    <asp:BoundField DataField="USR_ID" HeaderText="Usuário" />
    <asp:BoundField DataField="USRE_NAME" HeaderText="Nome" />
    <asp:TemplateField HeaderText="Nascimento"><ItemTemplate><asp:Label ID="colUSRE_BIRTHDATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="USRE_NAMEMOTHER" HeaderText="Mãe" />
    <asp:BoundField DataField="USRE_DOCNUMBER_CPF" HeaderText="CPF" />
    <asp:BoundField DataField="USRE_DOCNUMBER_RG" HeaderText="RG" />
    <asp:TemplateField HeaderText="Retorno"><ItemTemplate><asp:Label ID="colUSRE_RETURNDATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Análise"><ItemTemplate><asp:Label ID="colUSRES_DESC" runat="server" /><asp:LinkButton ID="btnStatus" runat="server" CommandName="Reject" Text="Rejeitado" /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Status"><ItemTemplate><asp:Label ID="colUSRE_RECSTATUS" runat="server" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:HiddenField ID="hidRowReadId" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" />
</asp:Content>
