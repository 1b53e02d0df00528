<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmExternalRecordCardMtList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
Data (dd/mm/aaaa) <asp:TextBox ID="txtDateERCM" runat="server" />
Lote <asp:TextBox ID="txtLot" runat="server" />
<asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" Text="Pesquisar" />
</fieldset>
<asp:GridView ID="gvExternalRecordCardMt" runat="server" OnRowDataBound="gvExternalRecordCardMt_RowDataBound" OnRowCommand="gvExternalRecordCardMt_RowCommand" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateField HeaderText="Lote"><ItemTemplate><%# Eval("ERCM_ID") %><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("ERCM_ID") %>' /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Data"><ItemTemplate><asp:Label ID="colERCM_DATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="ERCM_FILENAME" HeaderText="Arquivo" />
    <asp:BoundField DataField="QTD_TOTAL" HeaderText="Total" />
    <asp:BoundField DataField="QTD_NRO_INTERNO" HeaderText="Sem número interno" />
    <asp:BoundField DataField="QTD_PRONTO" HeaderText="Prontos" />
    <asp:BoundField DataField="QTD_REJEITADO_TRATADO" HeaderText="Rejeitados tratados" />
    <asp:BoundField DataField="QTD_REJEITADO" HeaderText="Rejeitados" />
    <asp:BoundField DataField="QTD_CANCELADO" HeaderText="Cancelados" />
    <asp:ButtonField CommandName="Consultar" Text="Consultar" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
