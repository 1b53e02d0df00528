<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschStudentHistoryList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="litNameStudent" runat="server" />
    <asp:TextBox ID="txtNameStudent" runat="server" />
    <asp:Label ID="litNameSchool" runat="server" />
    <select id="ddlNameSchool" runat="server"></select>
    <asp:Label ID="litSituation" runat="server" />
    <select id="ddlSituation" runat="server"></select>
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:GridView ID="grdHistory" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdHistory_RowDataBound" OnRowCommand="grdHistory_RowCommand"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
