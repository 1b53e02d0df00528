<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmGenerationVersion_Async" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Literal ID="litGenerationVersion" runat="server" />
<asp:Literal ID="litVersion" runat="server" />
<asp:Literal ID="litVersionNumber" runat="server" />
<asp:Literal ID="litStatusVersion" runat="server" />
<asp:Literal ID="litStatusVersionValue" runat="server" />
<asp:Literal ID="litStartGenerationVersion" runat="server" />
<asp:Literal ID="litStartGenerationVersionValue" runat="server" />
<asp:Literal ID="litEndGenerationVersion" runat="server" />
<asp:Literal ID="litEndGenerationVersionValue" runat="server" />
<div id="DivMain" runat="server"></div>
</form>
</body>
</html>
