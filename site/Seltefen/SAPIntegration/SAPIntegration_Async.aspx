<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SAPIntegration_Async" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
