<%@ Page Language="C#" AutoEventWireup="true" Inherits="_ReportViewer_Search" %>
<%@ Register TagPrefix="CR" Namespace="CrystalDecisions.Web" Assembly="CrystalDecisions" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<CR:CrystalReportViewer ID="crvReport" runat="server" />
</form>
</body>
</html>
