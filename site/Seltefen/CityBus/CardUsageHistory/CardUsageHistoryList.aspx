<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.CardUsageHistoryList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:TextBox ID="txtUserId" runat="server" />
<asp:TextBox ID="txtUserName" runat="server" />
<asp:DropDownList ID="ddlMonth" runat="server" />
<asp:DropDownList ID="ddlYear" runat="server" />
<asp:GridView ID="grdUsagePlanClosure" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdUsagePlanClosure_RowDataBound" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="Print" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
