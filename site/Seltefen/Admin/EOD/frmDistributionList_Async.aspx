<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmDistributionList_Async" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="true" OnRowDataBound="gvList_RowDataBound" OnRowCommand="gvList_RowCommand" />
<asp:Panel ID="pnlDistribution" runat="server" />
<div id="DivMain" runat="server"></div>
</form>
</body>
</html>
