<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmExternalFileImportMtList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:TextBox ID="txtDateEfid" runat="server" />
<asp:TextBox ID="txtLot" runat="server" />
<asp:GridView ID="gvExternalFileImportMt" runat="server" OnRowDataBound="gvExternalFileImportMt_RowDataBound" OnRowCommand="gvExternalFileImportMt_RowCommand" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateField HeaderText="Id"><ItemTemplate><asp:Label ID="lblRowId" runat="server" Text='<%# Eval("EFI_ID") %>' /><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("EFI_ID") %>' /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Type"><ItemTemplate><asp:Label ID="colTypeFile" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Date"><ItemTemplate><asp:Label ID="colEFI_REGDATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="EFI_EXTCODE" HeaderText="Lot" />
    <asp:BoundField DataField="EFI_FILENAME" HeaderText="File" />
    <asp:BoundField DataField="EFI_REGQTY" HeaderText="Records" />
    <asp:BoundField DataField="QTD_TOTAL" HeaderText="Total" />
    <asp:BoundField DataField="QTD_STATUS_A" HeaderText="Accepted" />
    <asp:BoundField DataField="QTD_STATUS_R" HeaderText="Rejected" />
    <asp:BoundField DataField="QTD_STATUS_W" HeaderText="Waiting" />
    <asp:BoundField DataField="QTD_STATUS_E" HeaderText="Errors" />
    <asp:BoundField DataField="EFI_VERSION" HeaderText="Version" />
    <asp:TemplateField HeaderText="Last detail"><ItemTemplate><asp:Label ID="colEFID_REGDATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="EFI_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Consultar" Text="Details" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" Text="Research" />
</asp:Content>
