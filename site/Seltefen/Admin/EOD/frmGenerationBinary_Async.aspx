<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmGenerationBinary_Async" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<div id="divTreeView" runat="server"></div>
<asp:Panel ID="pnlXml" runat="server" />
<div id="DivMain" runat="server"></div>
</form>
</body>
</html>
