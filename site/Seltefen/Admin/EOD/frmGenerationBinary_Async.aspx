<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmGenerationBinary_Async" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<div id="DivMain" runat="server">
<asp:Panel ID="pnlXml" runat="server"><ul id="divTreeView" runat="server"></ul></asp:Panel>
</div>
</form>
</body>
</html>
