<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmEodProfileForm_Async" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<div id="RowTemplate" runat="server">
<table id="tblTemplate" runat="server">
<tr id="trTemplate" runat="server" class="GridLinha">
<td><select id="ddlApp" runat="server"></select><input type="hidden" id="hidIdProfileXApp" runat="server" /><input type="hidden" id="hidIdAppXValid" runat="server" /></td>
<td><span id="lblValCondic" runat="server"></span> <img id="imgValCondic" runat="server" alt="[...]" /></td>
<td><span id="lblValAction" runat="server"></span> <img id="imgValAction" runat="server" alt="[...]" /></td>
<td><span id="lblFareRule" runat="server"></span> <img id="imgFareRule" runat="server" alt="[...]" /></td>
<td><span id="lblIntegrationRule" runat="server"></span> <img id="imgIntegrationRule" runat="server" alt="[...]" /></td>
<td><a href="javascript:void(0)" onclick="RemoveApplication(this)">X</a></td>
</tr>
</table>
</div>
</form>
</body>
</html>
