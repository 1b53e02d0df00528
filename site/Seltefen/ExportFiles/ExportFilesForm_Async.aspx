<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExportFilesForm_Async" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:DataGrid ID="grdListFiles" runat="server" OnItemDataBound="grdListFiles_ItemDataBound" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateColumn HeaderText="Run"><ItemTemplate><asp:HyperLink ID="lnkRSR_ID" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="RSR_START" HeaderText="Start" />
    <asp:BoundColumn DataField="RSR_PROCESS1" HeaderText="Period" />
    <asp:BoundColumn DataField="RSR_PROCESS2" HeaderText="Company" />
    <asp:BoundColumn DataField="RSR_STATUS" HeaderText="Status" />
    <asp:TemplateColumn HeaderText="File"><ItemTemplate><asp:HyperLink ID="lnkDownload" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="RSR_PROCESS3" HeaderText="File URL" />
    <asp:BoundColumn DataField="RSR_ID" HeaderText="Id" />
  </Columns>
</asp:DataGrid>
</form>
</body>
</html>
