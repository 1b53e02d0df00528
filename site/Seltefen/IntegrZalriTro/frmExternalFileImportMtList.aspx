<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmExternalFileImportMtList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
Data (dd/mm/aaaa) <asp:TextBox ID="txtDateEfid" runat="server" />
Lote <asp:TextBox ID="txtLot" runat="server" />
<asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" Text="Pesquisar" />
</fieldset>
<asp:GridView ID="gvExternalFileImportMt" runat="server" OnRowDataBound="gvExternalFileImportMt_RowDataBound" OnRowCommand="gvExternalFileImportMt_RowCommand" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateField HeaderText="Id"><ItemTemplate><%# Eval("EFI_ID") %><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("EFI_ID") %>' /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Tipo"><ItemTemplate><asp:Label ID="colTypeFile" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Data"><ItemTemplate><asp:Label ID="colEFI_REGDATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="EFI_EXTCODE" HeaderText="Lote" />
    <asp:BoundField DataField="EFI_FILENAME" HeaderText="Arquivo" />
    <asp:BoundField DataField="EFI_REGQTY" HeaderText="Registros" />
    <asp:BoundField DataField="QTD_TOTAL" HeaderText="Total" />
    <asp:BoundField DataField="QTD_STATUS_A" HeaderText="Concluídos" />
    <asp:BoundField DataField="QTD_STATUS_R" HeaderText="Rejeitados" />
    <asp:BoundField DataField="QTD_STATUS_W" HeaderText="Aguardando" />
    <asp:BoundField DataField="QTD_STATUS_E" HeaderText="Erros" />
    <asp:BoundField DataField="EFI_VERSION" HeaderText="Versão" />
    <asp:TemplateField HeaderText="Último registro"><ItemTemplate><asp:Label ID="colEFID_REGDATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="EFI_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Consultar" Text="Consultar" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
