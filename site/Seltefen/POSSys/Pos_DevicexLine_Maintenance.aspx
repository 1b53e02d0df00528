<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DevicexLine_Maintenance" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litCode" runat="server" />
    <asp:TextBox ID="txtCode" runat="server" />
    <asp:Literal ID="litDescription" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
    <asp:GridView ID="grdTerminal" runat="server" OnRowCommand="grdTerminal_RowCommand"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
