<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmMonitoringList_Async" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnlGrid" runat="server">
<asp:GridView ID="gvExecutedScheduler" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvExecutedScheduler_RowDataBound" OnRowCommand="gvExecutedScheduler_RowCommand">
<Columns>
<asp:BoundField DataField="SCHPRC_DESC" HeaderText="Process" />
<asp:BoundField DataField="EVI_VERSION" HeaderText="Version" />
<asp:BoundField DataField="ESCH_STARTDATE" HeaderText="Start" />
<asp:BoundField DataField="ESCH_ENDDATE" HeaderText="End" />
<asp:BoundField DataField="ESCH_EXECSTATUS" HeaderText="Status" />
<asp:BoundField DataField="DD_DELIVERY_STATUS" HeaderText="Delivery" />
<asp:BoundField DataField="DD_RELEASE_STATUS" HeaderText="Release" />
<asp:ButtonField CommandName="Edit" Text="Details" />
<asp:BoundField DataField="ESCH_ID" Visible="false" />
<asp:BoundField DataField="SCHPRC_ID" Visible="false" />
</Columns>
</asp:GridView>
</asp:Panel>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</form>
</body>
</html>
