<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="Seltefen_Admin_WSCH_RequestFormList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblTransportProvider" runat="server" />
    <select id="ddlTransportProvider" runat="server"></select>
    <asp:Label ID="litNRequestForm" runat="server" />
    <asp:TextBox ID="txtNRequestForm" runat="server" />
    <asp:Label ID="lblDateOpen" runat="server" />
    <asp:TextBox ID="txtDateOpen" runat="server" />
    <asp:Label ID="litStatus" runat="server" />
    <select id="ddlStatus" runat="server"></select>
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnNovo" runat="server" OnClick="btnNovo_Click" />
    <asp:GridView ID="grdRequestForm" runat="server" AutoGenerateColumns="true" OnRowCommand="grdRequestForm_RowCommand"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
