<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_MainGroups_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:GridView ID="grdPos_MainGroups" runat="server" AutoGenerateColumns="true" OnRowCommand="grdPos_MainGroups_RowCommand1" OnRowDataBound="grdPos_MainGroups_RowDataBound" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:TextBox ID="txtLongDescription" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
</asp:Content>
