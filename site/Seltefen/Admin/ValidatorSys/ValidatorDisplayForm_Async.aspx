<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ValidatorDisplayForm_Async" %>
<%-- Answers the display editor (ValidatorDisplayForm.aspx) by TP: 1 the LED setting's timings as the rendered form1, 2 saves the display, 3 the background image's address. --%>
<html>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdValidLedSettingsDt" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="VDE_ID" HeaderText="Event" />
    <asp:BoundField DataField="VLSD_TIMEON" HeaderText="Time on" />
    <asp:BoundField DataField="VLSD_TIMEOFF" HeaderText="Time off" />
    <asp:BoundField DataField="VLSD_COUNTER" HeaderText="Counter" />
  </Columns>
</asp:GridView>
</form>
</body>
</html>
