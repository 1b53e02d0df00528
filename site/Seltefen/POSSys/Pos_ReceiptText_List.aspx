<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_ReceiptText_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:GridView ID="grdPos_ReceiptText" runat="server" OnRowCommand="grdPos_ReceiptText_RowCommand1" OnRowDataBound="grdPos_ReceiptText_RowDataBound"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnInsertPosReceiptText" runat="server" OnClick="btnInsertPosReceiptText_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
