<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmDistributionList_Async" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<div id="DivMain" runat="server">
<asp:Panel ID="pnlDistribution" runat="server">
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvList_RowDataBound" OnRowCommand="gvList_RowCommand">
<Columns>
<asp:BoundField DataField="DP_ID" HeaderText="Distribution point" />
<asp:BoundField DataField="DD_DT_DELIVERY" HeaderText="Delivered" />
<asp:BoundField DataField="DD_DT_RELEASE" HeaderText="Released" />
<asp:BoundField DataField="TP_ID" HeaderText="Operator" />
<asp:BoundField DataField="DD_PATH" HeaderText="Path" />
</Columns>
</asp:GridView>
</asp:Panel>
</div>
</form>
</body>
</html>
