<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmUserExportBatchList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litDateUSREB" runat="server" Text="Data (dd/mm/aaaa)" /> <asp:TextBox ID="txtDateUSREB" runat="server" />
<asp:Literal ID="litLot" runat="server" Text="Lote" /> <asp:TextBox ID="txtLot" runat="server" />
<asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" Text="Pesquisar" />
</fieldset>
<asp:GridView ID="gvUserExportBatch" runat="server" OnRowDataBound="gvUserExportBatch_RowDataBound" OnRowCommand="gvUserExportBatch_RowCommand" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateField HeaderText="Lote"><ItemTemplate><%# Eval("USREB_ID") %><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("USREB_ID") %>' /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Data"><ItemTemplate><asp:Label ID="colUSREB_DATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="USREB_FILENAME" HeaderText="Arquivo" />
    <asp:BoundField DataField="USREB_REGQTY" HeaderText="Registros" />
    <asp:BoundField DataField="QTD_TOTAL" HeaderText="Total" />
    <asp:BoundField DataField="QTD_ANALISE" HeaderText="Em análise" />
    <asp:BoundField DataField="QTD_APROVADO" HeaderText="Aprovados" />
    <asp:BoundField DataField="QTD_NEGADO" HeaderText="Negados" />
    <asp:BoundField DataField="QTD_REJEITADO" HeaderText="Rejeitados" />
    <asp:BoundField DataField="QTD_REJEITADO_TRATADO" HeaderText="Rejeitados tratados" />
    <asp:BoundField DataField="QTD_CANCELADO" HeaderText="Cancelados" />
    <asp:ButtonField CommandName="Consultar" Text="Consultar" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
