<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmMonitoringList_Async" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="gvExecutedScheduler" runat="server" AutoGenerateColumns="true" OnRowDataBound="gvExecutedScheduler_RowDataBound" OnRowCommand="gvExecutedScheduler_RowCommand" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Panel ID="pnlGrid" runat="server" />
</form>
</body>
</html>
