<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BankStatementPendingIncomplete" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:GridView ID="grdScheduledPaymentsInfo" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdScheduledPaymentsInfo_RowDataBound" />
<uc:Paging ID="Wuc_PaginacaoSPI" runat="server" />
</asp:Content>
