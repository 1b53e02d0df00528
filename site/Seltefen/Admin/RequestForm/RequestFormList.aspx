<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="Seltefen_Admin_WSCH_RequestFormList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<fieldset>
<asp:Label ID="lblTransportProvider" runat="server" Text="Operadora" /> <select id="ddlTransportProvider" runat="server"></select>
<asp:Label ID="litNRequestForm" runat="server" Text="Nº Ofício" /> <asp:TextBox ID="txtNRequestForm" runat="server" />
<asp:Label ID="lblDateOpen" runat="server" Text="Data de Abertura" /> <asp:TextBox ID="txtDateOpen" runat="server" />
<asp:Label ID="litStatus" runat="server" Text="Status" /> <select id="ddlStatus" runat="server"></select>
<asp:Button ID="btnFilter" runat="server" Text="Filtrar" OnClick="btnFilter_Click" />
<asp:Button ID="btnNovo" runat="server" Text="Novo" OnClick="btnNovo_Click" />
</fieldset>
<asp:GridView ID="grdRequestForm" runat="server" AutoGenerateColumns="false" DataKeyNames="DRFM_ID" OnRowCommand="grdRequestForm_RowCommand">
  <Columns>
    <asp:BoundField DataField="DRFM_ID" HeaderText="Nº Ofício" />
    <asp:BoundField DataField="TP_ID" HeaderText="Operadora" />
    <asp:BoundField DataField="DRFM_DESC" HeaderText="Observação" />
    <asp:BoundField DataField="DRFM_DATEOPEN" HeaderText="Abertura" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="DRFM_DATECLOSE" HeaderText="Fechamento" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="DRFM_STATUS" HeaderText="Status" />
    <asp:BoundField DataField="DRFM_BATCHNBR" HeaderText="Lote" />
    <asp:TemplateField><ItemTemplate>
      <asp:LinkButton ID="lnkAlterar" runat="server" CommandName="Alterar" CommandArgument='<%# Container.DataItemIndex %>' Text="Alterar" />
      <asp:LinkButton ID="lnkClose" runat="server" CommandName="Close" CommandArgument='<%# Container.DataItemIndex %>' Text="Fechar" />
      <asp:LinkButton ID="lnkExcluir" runat="server" CommandName="Excluir" CommandArgument='<%# Container.DataItemIndex %>' Text="Excluir" OnClientClick="return confirm('Inativar o ofício?');" />
      <asp:LinkButton ID="lnkPrint" runat="server" CommandName="REQUESTFORMDT" CommandArgument='<%# Container.DataItemIndex %>' Text="Imprimir" />
      <asp:LinkButton ID="lnkPrintSummary" runat="server" CommandName="REQUESTFORMDT_SINTETICO" CommandArgument='<%# Container.DataItemIndex %>' Text="Imprimir sintético" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
