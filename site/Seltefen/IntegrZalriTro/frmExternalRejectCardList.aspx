<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmExternalRejectCardList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litDateRejection" runat="server" Text="Data (dd/mm/aaaa)" /> <asp:TextBox ID="txtDateRejection" runat="server" />
<asp:Literal ID="litFileType" runat="server" Text="Arquivo" /> <asp:DropDownList ID="ddlFileType" runat="server" />
<asp:Literal ID="litReason" runat="server" Text="Motivo" /> <asp:DropDownList ID="ddlReason" runat="server" />
<asp:Literal ID="litLot" runat="server" Text="Lote" /> <asp:TextBox ID="txtLot" runat="server" />
<asp:Literal ID="litLotExt" runat="server" Text="Lote externo" /> <asp:TextBox ID="txtLotExt" runat="server" />
<asp:Literal ID="litUsrId" runat="server" Text="Usuário" /> <asp:TextBox ID="txtUsrId" runat="server" />
<asp:Literal ID="litIssId" runat="server" Text="Emissor" /> <asp:TextBox ID="txtIssId" runat="server" />
<asp:Literal ID="litCdId" runat="server" Text="Desenho" /> <asp:TextBox ID="txtCdId" runat="server" />
<asp:Literal ID="litCrdSnr" runat="server" Text="Número" /> <asp:TextBox ID="txtCrdSnr" runat="server" />
<asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" Text="Pesquisar" />
</fieldset>
<asp:DataGrid ID="dgdExternalRejectCard" runat="server" AutoGenerateColumns="false" OnItemDataBound="dgdExternalRejectCard_ItemDataBound">
  <Columns>
    <asp:TemplateColumn>
      <HeaderTemplate><asp:CheckBox ID="chkAddAll" runat="server" /></HeaderTemplate>
      <ItemTemplate><asp:CheckBox ID="chkAdd" runat="server" /></ItemTemplate>
    </asp:TemplateColumn>
    <asp:BoundColumn DataField="ERJC_BATCHID" HeaderText="Lote externo" />
    <asp:BoundColumn DataField="ERCM_ID" HeaderText="Lote" />
    <asp:BoundColumn DataField="ERJFT_ID" HeaderText="Tipo" />
    <asp:BoundColumn DataField="ERJFT_DESC" HeaderText="Arquivo" />
    <asp:BoundColumn DataField="ERJT_ID" HeaderText="Motivo" />
    <asp:BoundColumn DataField="ERJT_DESC" HeaderText="Descrição" />
    <asp:BoundColumn DataField="ERJC_USR_NAME" HeaderText="Nome" />
    <asp:BoundColumn DataField="CARD" HeaderText="Cartão" />
    <asp:BoundColumn DataField="ERJC_REJECTDATE" HeaderText="Rejeição" />
    <asp:BoundColumn DataField="ERJC_FILEDATE" HeaderText="Tratamento" />
    <asp:BoundColumn DataField="ERJC_ID" HeaderText="Id" />
    <asp:BoundColumn DataField="USR_ID" HeaderText="Usuário" />
    <asp:BoundColumn DataField="EXTCODE_ID" HeaderText="Registro" />
    <asp:BoundColumn DataField="ERJC_STATUS" HeaderText="Código" />
    <asp:TemplateColumn HeaderText="Status"><ItemTemplate><asp:Label ID="lblERJC_STATUS" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnProcess" runat="server" OnClick="btnProcess_Click" Text="Tratar" Visible="false" />
<asp:HiddenField ID="hidRowEditId" runat="server" />
</asp:Content>
