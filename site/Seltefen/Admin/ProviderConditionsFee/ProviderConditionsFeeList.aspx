<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderConditionsFeeList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:TextBox ID="txtID" runat="server" />
<asp:DropDownList ID="ddlModality" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<p id="pBtnInsert" runat="server"></p>
<asp:GridView ID="grdProviderConditionsFeeList" runat="server" AutoGenerateColumns="true" OnRowCommand="grdProviderConditionsFeeList_RowCommand" OnRowDataBound="grdProviderConditionsFeeList_RowDataBound" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
</asp:Content>
