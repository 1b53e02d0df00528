<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmGenerationFile_Async" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<div id="DivMain" runat="server">
<table>
<tr><td>Process</td><td><asp:Literal ID="litTypeValue" runat="server" /></td></tr>
<tr><td>Status</td><td><asp:Literal ID="litStatusValue" runat="server" /></td></tr>
<tr><td>Start</td><td><asp:Literal ID="litStartGenerationValue" runat="server" /></td></tr>
<tr><td>End</td><td><asp:Literal ID="litEndGenerationValue" runat="server" /></td></tr>
</table>
</div>
</form>
</body>
</html>
