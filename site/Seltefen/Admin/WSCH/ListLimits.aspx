<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="Seltefen_Admin_WSCH_ListLimits" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <select id="ddlLocal" runat="server"></select>
    <asp:GridView ID="grdLimits" runat="server" AutoGenerateColumns="true" OnRowCommand="grdLimits_RowCommand" OnRowDataBound="grdLimits_RowDataBound"></asp:GridView>
    <asp:TextBox ID="txtIdLimits" runat="server" />
</asp:Content>
