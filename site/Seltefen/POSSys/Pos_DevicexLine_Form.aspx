<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DevicexLine_Form" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:TextBox ID="txtTerminal" runat="server" />
    <asp:Literal ID="litTerminalSelected" runat="server" />
    <asp:GridView ID="grdTerminal" runat="server" OnRowCommand="grdTerminal_RowCommand"></asp:GridView>
    <asp:Literal ID="litLine" runat="server" />
    <asp:GridView ID="grdLine" runat="server" OnRowCommand="grdLine_RowCommand" OnRowDataBound="grdLine_RowDataBound"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:ImageButton ID="imgbtnClearTerminal" runat="server" OnClick="imgbtnClearTerminal_Click" />
    <asp:ImageButton ID="imgbtnSearchTerminal" runat="server" OnClick="imgbtnSearchTerminal_Click" />
    <asp:Button ID="btnPesquisar" runat="server" OnClick="btnPesquisar_Click" />
</asp:Content>
