<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineIntegrationGroupList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnInsertLineIntegrationGroup" runat="server" OnClick="btnInsertLineIntegrationGroup_Click" />
    <asp:Literal ID="litID" runat="server" />
    <asp:TextBox ID="txtID" runat="server" />
    <asp:Literal ID="litDescription" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:GridView ID="grdLineIntegrationGroup" runat="server" AutoGenerateColumns="true" OnRowCommand="grdLineIntegrationGroup_RowCommand" OnRowDataBound="grdLineIntegrationGroup_RowDataBound"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
