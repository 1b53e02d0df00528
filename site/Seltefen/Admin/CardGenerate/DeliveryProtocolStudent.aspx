<%@ Page Language="C#" AutoEventWireup="true" Inherits="Seltefen_Admin_CardGenerate_DeliveryProtocolStudent" %>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:Repeater ID="rptProtocol" runat="server"><ItemTemplate><%# Container.DataItem %></ItemTemplate></asp:Repeater>
</form>
</body>
</html>
