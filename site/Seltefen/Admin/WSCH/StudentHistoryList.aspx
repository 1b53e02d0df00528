<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschStudentHistoryList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
<asp:Label ID="litNameStudent" runat="server" Text="Aluno" /> <asp:TextBox ID="txtNameStudent" runat="server" />
<asp:Label ID="litNameSchool" runat="server" Text="Escola" /> <select id="ddlNameSchool" runat="server"></select>
<asp:Label ID="litSituation" runat="server" Text="Situação" /> <select id="ddlSituation" runat="server"></select>
<asp:Button ID="btnFilter" runat="server" Text="Filtrar" OnClick="btnFilter_Click" />
</fieldset>
<asp:GridView ID="grdHistory" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdHistory_RowDataBound" OnRowCommand="grdHistory_RowCommand">
  <Columns>
    <asp:BoundField DataField="PRSTU_ID" HeaderText="Código" />
    <asp:BoundField DataField="PRSTU_NAME" HeaderText="Aluno" />
    <asp:BoundField DataField="PRV_DESC" HeaderText="Escola" />
    <asp:BoundField DataField="PRS_DESC" HeaderText="Situação" />
    <asp:BoundField DataField="PRSTU_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:LinkButton ID="lnkSelect" runat="server" CommandName="SelectRow" CommandArgument='<%# Eval("PRSTU_ID") %>' Text="Detalhes" />
      <asp:LinkButton ID="lnkDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PRSTU_ID") %>' Text="Excluir" OnClientClick="return confirm('Excluir o histórico?');" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
