<%@ Page Language="C#" AutoEventWireup="true" Inherits="Seltefen_Admin_CardGenerate_DeliveryProtocolStudent" %>
<html>
<head runat="server"><title>Protocolo de entrega</title></head>
<body>
<form id="form1" runat="server">
    <asp:Repeater ID="rptProtocol" runat="server">
        <HeaderTemplate><table border="1"><tr><th>Escola</th><th>Id</th><th>Nome</th><th>Nascimento</th><th>RG</th><th>Matrícula</th><th>Curso</th><th>Turma</th><th>Ano</th><th>Assinatura</th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><%# Eval("PRV_DESC") %></td>
            <td><%# Eval("USR_ID") %></td>
            <td><%# Eval("USR_NAME") %></td>
            <td><%# Eval("USR_BIRTHDATE", "{0:dd/MM/yyyy}") %></td>
            <td><%# Eval("USRDOC_NUMBER_RG") %></td>
            <td><%# Eval("PRSTU_REGISTRATIONID") %></td>
            <td><%# Eval("PRSTU_COURSE") %></td>
            <td><%# Eval("PRSTU_CLASS") %></td>
            <td><%# Eval("PRSTU_ACADEMICYEAR") %></td>
            <td></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</form>
</body>
</html>
