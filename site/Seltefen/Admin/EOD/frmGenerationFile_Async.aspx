<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmGenerationFile_Async" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Literal ID="litTypeValue" runat="server" />
<asp:Literal ID="litStatusValue" runat="server" />
<asp:Literal ID="litStartGenerationValue" runat="server" />
<asp:Literal ID="litEndGenerationValue" runat="server" />
<div id="DivMain" runat="server"></div>
</form>
</body>
</html>
