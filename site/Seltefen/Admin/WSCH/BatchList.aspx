<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SeltefenAdminWschBatchList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
<asp:Literal ID="litNameSchool" runat="server" Text="Escola" /> <select id="ddlNameSchool" runat="server"></select>
<asp:Button ID="btnFilter" runat="server" Text="Filtrar" OnClick="btnFilter_Click" />
</fieldset>
<asp:Literal ID="ltrSchoolData" runat="server" />
<asp:Literal ID="litCity" runat="server" />
<asp:Literal ID="litServiceStation" runat="server" />
<asp:Literal ID="ltrPeriodo" runat="server" Visible="false" Text="Período" />
<input type="hidden" id="hdnValoreRestante" runat="server" />
<asp:GridView ID="grdPeriod" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="PRLI_DATESTART" HeaderText="Data Inicial" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="PRLI_DATEEND" HeaderText="Data Final" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="PRLI_AUTHORIZEDQTY" HeaderText="Quantidade Autorizada" />
    <asp:BoundField DataField="TOTAL_RESTANTE" HeaderText="Restante" />
  </Columns>
</asp:GridView>
<asp:GridView ID="grdBatch" runat="server" AutoGenerateColumns="false" DataKeyNames="PRB_ID" OnRowCommand="grdBatch_OnRowCommand" OnRowDataBound="grdBatch_RowDataBound">
  <Columns>
    <asp:TemplateField><ItemTemplate><input type="checkbox" id="chkRowBatch" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="PRB_ID" HeaderText="Lote" />
    <asp:BoundField DataField="PRB_PROTOCOLNBR" HeaderText="Protocolo" />
    <asp:BoundField DataField="PRS_DESC" HeaderText="Situação" />
    <asp:BoundField DataField="PRS_RECORDQTY" HeaderText="Alunos" />
    <asp:BoundField DataField="PRB_LIBERADO" HeaderText="Liberação" />
    <asp:TemplateField><ItemTemplate>
      <asp:ImageButton ID="imbDetailBatch" runat="server" CommandName="imbDetailBatch" CommandArgument='<%# Eval("PRB_ID") %>' AlternateText="Detalhes" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnLiberar" runat="server" Visible="false" Text="Liberar" OnClick="btnLiberar_Click" />
<asp:Button ID="btnBack" runat="server" Text="Voltar" OnClick="btnBack_Click" />
</asp:Content>
