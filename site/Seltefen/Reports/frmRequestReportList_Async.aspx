<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmRequestReportList_Async" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="gvRequestedReports" runat="server" AutoGenerateColumns="true" OnRowDataBound="gvRequestedReports_RowDataBound"><Columns><asp:TemplateField><ItemTemplate><asp:HyperLink ID="lnkDetails" runat="server" /> <asp:HyperLink ID="lnkDownload" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="DivMain" runat="server"></div>
</form>
</body>
</html>
