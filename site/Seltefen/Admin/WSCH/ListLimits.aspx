<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="Seltefen_Admin_WSCH_ListLimits" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
Código <asp:TextBox ID="txtIdLimits" runat="server" />
Local <select id="ddlLocal" runat="server"></select>
<asp:Button ID="btnFilter" runat="server" Text="Filtrar" OnClick="btnFilter_Click" />
<asp:Button ID="btnNovo" runat="server" Text="Novo" OnClick="btnNovo_Click" />
</fieldset>
<asp:GridView ID="grdLimits" runat="server" AutoGenerateColumns="false" DataKeyNames="PRLI_ID" OnRowCommand="grdLimits_RowCommand" OnRowDataBound="grdLimits_RowDataBound">
  <Columns>
    <asp:BoundField DataField="PRLI_ID" HeaderText="Código" />
    <asp:BoundField DataField="PRL_DESC" HeaderText="Local" />
    <asp:BoundField DataField="PRLI_DATESTART" HeaderText="Data Inicial" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="PRLI_DATEEND" HeaderText="Data Final" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="PRLI_AUTHORIZEDQTY" HeaderText="Quantidade Autorizada" />
    <asp:BoundField DataField="PRLI_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' Text="Editar" />
      <asp:Button ID="btnAtivar" runat="server" CommandArgument='<%# Container.DataItemIndex %>' />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
