<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmGenerationVersion_Async" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<div id="DivMain" runat="server">
<asp:Literal ID="litGenerationVersion" runat="server" Text="Version generation" />
<table>
<tr><td><asp:Literal ID="litVersion" runat="server" Text="Version" /></td><td><asp:Literal ID="litVersionNumber" runat="server" /></td></tr>
<tr><td><asp:Literal ID="litStatusVersion" runat="server" Text="Status" /></td><td><asp:Literal ID="litStatusVersionValue" runat="server" /></td></tr>
<tr><td><asp:Literal ID="litStartGenerationVersion" runat="server" Text="Start" /></td><td><asp:Literal ID="litStartGenerationVersionValue" runat="server" /></td></tr>
<tr><td><asp:Literal ID="litEndGenerationVersion" runat="server" Text="End" /></td><td><asp:Literal ID="litEndGenerationVersionValue" runat="server" /></td></tr>
</table>
</div>
</form>
</body>
</html>
