<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmExternalRecordCardDtList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
Arquivo <asp:TextBox ID="txtErcmFileName" runat="server" ReadOnly="true" />
Lote <asp:TextBox ID="txtErcmExtCode" runat="server" ReadOnly="true" />
Registros <asp:TextBox ID="txtErcmRegQty" runat="server" ReadOnly="true" />
Data <asp:TextBox ID="txtErcmRegDate" runat="server" ReadOnly="true" />
</fieldset>
<asp:GridView ID="gvExternalRecordCardDt" runat="server" OnRowDataBound="gvExternalRecordCardDt_RowDataBound" OnRowCommand="gvExternalRecordCardDt_RowCommand" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="ERCD_ID" HeaderText="Id" />
    <asp:BoundField DataField="CARD" HeaderText="Cartão" />
    <asp:BoundField DataField="ERCD_CTE_ID" HeaderText="Modelo" />
    <asp:BoundField DataField="ERCD_TEMPLATEVERSION" HeaderText="Versão" />
    <asp:TemplateField HeaderText="Nascimento"><ItemTemplate><asp:Label ID="colERCD_BIRTHDATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="ERCD_ERROR" HeaderText="Erro" />
    <asp:TemplateField HeaderText="Data"><ItemTemplate><asp:Label ID="colERCD_REGDATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Status"><ItemTemplate><asp:Label ID="colERCD_STATUS" runat="server" /><asp:LinkButton ID="btnStatus" runat="server" CommandName="Reject" Text="Rejeitado" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="ERCD_REGUSER" HeaderText="Usuário" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:HiddenField ID="hidRowReadId" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" />
</asp:Content>
