<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Calendar" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Calendar</title></head>
<body>
    <form id="Form1" runat="server">
        <asp:DropDownList ID="cboYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboYear_SelectedIndexChanged" />
        <asp:Calendar ID="CalendarPicker" runat="server" OnSelectionChanged="calendario_SelectionChanged" />
    </form>
</body>
</html>
