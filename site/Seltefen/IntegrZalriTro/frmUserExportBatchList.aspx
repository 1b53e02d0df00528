<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmUserExportBatchList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litDateUSREB" runat="server" />
<asp:TextBox ID="txtDateUSREB" runat="server" />
<asp:Literal ID="litLot" runat="server" />
<asp:TextBox ID="txtLot" runat="server" />
<asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" Text="Research" />
<asp:GridView ID="gvUserExportBatch" runat="server" OnRowDataBound="gvUserExportBatch_RowDataBound" OnRowCommand="gvUserExportBatch_RowCommand" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateField HeaderText="Id"><ItemTemplate><asp:Label ID="lblRowId" runat="server" Text='<%# Eval("USREB_ID") %>' /><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("USREB_ID") %>' /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Date"><ItemTemplate><asp:Label ID="colUSREB_DATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="USREB_FILENAME" HeaderText="File" />
    <asp:BoundField DataField="USREB_REGQTY" HeaderText="Records" />
    <asp:ButtonField CommandName="Consultar" Text="Details" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
