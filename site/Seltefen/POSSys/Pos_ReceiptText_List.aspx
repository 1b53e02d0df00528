<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_ReceiptText_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnInsertPosReceiptText" runat="server" Text="Insert" OnClick="btnInsertPosReceiptText_Click" />
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    <asp:GridView ID="grdPos_ReceiptText" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_ReceiptText_RowCommand1" OnRowDataBound="grdPos_ReceiptText_RowDataBound">
      <Columns>
        <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PRT_LINENBR") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="PRT_LINENBR" HeaderText="Line" />
        <asp:BoundField DataField="PRT_TEXT" HeaderText="Text" />
        <asp:BoundField DataField="PRT_STATUS" HeaderText="Status" />
        <asp:ButtonField CommandName="Edit" Text="Edit" />
        <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PRT_LINENBR") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
