<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmExternalRecordCardMtList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:TextBox ID="txtDateERCM" runat="server" />
<asp:TextBox ID="txtLot" runat="server" />
<asp:GridView ID="gvExternalRecordCardMt" runat="server" OnRowDataBound="gvExternalRecordCardMt_RowDataBound" OnRowCommand="gvExternalRecordCardMt_RowCommand" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateField HeaderText="Id"><ItemTemplate><asp:Label ID="lblRowId" runat="server" Text='<%# Eval("ERCM_ID") %>' /><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("ERCM_ID") %>' /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Date"><ItemTemplate><asp:Label ID="colERCM_DATE" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="ERCM_FILENAME" HeaderText="File" />
    <asp:BoundField DataField="ERCM_REGQTY" HeaderText="Records" />
    <asp:BoundField DataField="ERCM_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Consultar" Text="Details" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" Text="Research" />
</asp:Content>
