<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmEodProfileForm_Async" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<input type="hidden" id="hidIdProfileXApp" runat="server" />
<input type="hidden" id="hidIdAppXValid" runat="server" />
<select id="ddlApp" runat="server"></select>
<span id="lblValCondic" runat="server"></span>
<img id="imgValCondic" runat="server" />
<span id="lblValAction" runat="server"></span>
<img id="imgValAction" runat="server" />
<span id="lblFareRule" runat="server"></span>
<img id="imgFareRule" runat="server" />
<span id="lblIntegrationRule" runat="server"></span>
<img id="imgIntegrationRule" runat="server" />
<tr id="trTemplate" runat="server"></tr>
<table id="tblTemplate" runat="server"></table>
<div id="RowTemplate" runat="server"></div>
</form>
</body>
</html>
