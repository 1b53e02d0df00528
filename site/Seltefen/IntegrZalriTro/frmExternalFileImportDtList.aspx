<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmExternalFileImportDtList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
Arquivo <asp:TextBox ID="txtEfiFileName" runat="server" ReadOnly="true" />
Tipo <asp:TextBox ID="txtEfiType" runat="server" ReadOnly="true" />
Lote <asp:TextBox ID="txtEfiExtCode" runat="server" ReadOnly="true" />
Registros <asp:TextBox ID="txtEfiRegQty" runat="server" ReadOnly="true" />
Data <asp:TextBox ID="txtEfiRegDate" runat="server" ReadOnly="true" />
</fieldset>
<asp:GridView ID="gvExternalFileImportDt" runat="server" OnRowDataBound="gvExternalFileImportDt_RowDataBound" OnRowCommand="gvExternalFileImportDt_RowCommand" AutoGenerateColumns="false" DataKeyNames="EFID_ID">
  <Columns>
    <asp:TemplateField HeaderText="Id"><ItemTemplate><%# Eval("EFID_ID") %><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("EFID_ID") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="EFID_LINE" HeaderText="Linha" />
    <asp:BoundField DataField="EFID_ERROR" HeaderText="Erro" />
    <asp:TemplateField HeaderText="Data"><ItemTemplate><asp:Label ID="colEFID_REGDATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="EFID_REGUSER" HeaderText="Usuário" />
    <asp:BoundField DataField="EFID_REGDATEINI" HeaderText="Início" />
    <asp:BoundField DataField="EFID_REGDATEEND" HeaderText="Fim" />
    <asp:TemplateField HeaderText="Status"><ItemTemplate><asp:Label ID="colEFID_STATUS" runat="server" /><asp:LinkButton ID="btnStatus" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkadd" runat="server" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Button ID="btnProcess" runat="server" OnClick="btnProcess_Click" Text="Processar" Visible="false" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" />
</asp:Content>
