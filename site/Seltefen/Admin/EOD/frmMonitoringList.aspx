<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmMonitoringList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidExternalUserId" runat="server" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litSchedulerId" runat="server" Text="Schedule" /> <asp:DropDownList ID="ddlScheduler" runat="server" />
<asp:Literal ID="litType" runat="server" Text="Process" /> <asp:DropDownList ID="ddlType" runat="server" />
<asp:Literal ID="litTypeGeneration" runat="server" Text="Type" /> <asp:DropDownList ID="ddlTypeGeneration" runat="server" />
<asp:Literal ID="litStarDate" runat="server" Text="Start" /> <asp:TextBox ID="txtStartDate" runat="server" />
<asp:Literal ID="litEndDate" runat="server" Text="End" /> <asp:TextBox ID="txtEndDate" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litVersion" runat="server" Text="Version" /> <asp:TextBox ID="txtVersion" runat="server" />
<input type="checkbox" id="chkLastVersion" runat="server" /> <asp:Literal ID="litLastVersion" runat="server" Text="Last version" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
</fieldset>
<asp:Panel ID="pnlGrid" runat="server">
<asp:GridView ID="gvExecutedScheduler" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvExecutedScheduler_RowDataBound" OnRowCommand="gvExecutedScheduler_RowCommand">
<Columns>
<asp:BoundField DataField="SCH_ID" HeaderText="Schedule" />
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
<asp:BoundField DataField="ESCH_TYPE" HeaderText="Type" />
</Columns>
</asp:GridView>
</asp:Panel>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<script type="text/javascript">
// With "last version" checked, fills the version with the last one of the chosen process
// (frmMonitoringList_Async.aspx?GetLatestVersion=1).
function GetVersion() {
    if (!document.getElementById('<%= chkLastVersion.ClientID %>').checked) return;
    var lRequest = new XMLHttpRequest();
    lRequest.open('GET', 'frmMonitoringList_Async.aspx?GetLatestVersion=1&_Type=' + document.getElementById('<%= ddlType.ClientID %>').value + '&_=' + new Date().getTime(), true);
    lRequest.onload = function () { document.getElementById('<%= txtVersion.ClientID %>').value = lRequest.responseText; };
    lRequest.send();
}
</script>
</asp:Content>
