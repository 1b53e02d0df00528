<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.FileStatusList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<script type="text/javascript">
// the error types are chosen for files in error (E) or all (-1), as onChangeProcessStatus shows them
function handleProcessStatusField() {
    var lStatus = document.getElementById('<%= lstStatus.ClientID %>'), lErrors = document.getElementById('<%= lstErrors.ClientID %>');
    if (lStatus && lErrors) lErrors.style.display = (lStatus.value == 'C') ? 'none' : '';
}
</script>
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litStartDate" runat="server" Text="From" /> <asp:TextBox ID="txtStartDate" runat="server" /><span id="rqdInitDate" runat="server" visible="false">*</span>
<asp:Literal ID="litEndDate" runat="server" Text="To" /> <asp:TextBox ID="txtEndDate" runat="server" /><span id="rqdEndDate" runat="server" visible="false">*</span>
<asp:Literal ID="litFileName" runat="server" Text="File name" /> <asp:TextBox ID="txtFilename" runat="server" /><span id="rqdFileName" runat="server" visible="false">*</span>
<span id="rqdAllEmpty" runat="server" visible="false">* period or file name</span>
<asp:Literal ID="litDeviceType" runat="server" Text="Device type" /> <asp:DropDownList ID="ddlDeviceType" runat="server" />
<asp:Literal ID="litDevice" runat="server" Text="Device" /> <asp:TextBox ID="txtDevice" runat="server" />
<asp:Literal ID="litSerial" runat="server" Text="Serial" /> <asp:TextBox ID="txtSerial" runat="server" />
<asp:Literal ID="litTransportProvider" runat="server" Text="Transport provider" /> <asp:DropDownList ID="ddlTransportProvider" runat="server" />
<asp:Literal ID="litDepot" runat="server" Text="Depot" /> <asp:TextBox ID="txtDepot" runat="server" />
<asp:Literal ID="litLocation" runat="server" Text="Vehicle" /> <asp:TextBox ID="txtLocation" runat="server" />
<asp:Literal ID="Literal1" runat="server" Text="Status" /> <asp:DropDownList ID="lstStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="onChangeProcessStatus" />
<asp:Literal ID="Literal2" runat="server" Text="Errors" /> <asp:ListBox ID="lstErrors" runat="server" SelectionMode="Multiple" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
</fieldset>
<%-- RowDataBound writes the status into cell 2, the error type into cell 4 and the size into cell 5 --%>
<asp:GridView ID="grdUsageDataFile" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="Interface_SortingGrid" OnRowDataBound="grdUsageDataFile_RowDataBound">
  <Columns>
    <asp:BoundField DataField="UDF_FILEDATE" HeaderText="File date" SortExpression="UDF_FILEDATE" />
    <asp:BoundField DataField="UDF_FILENAME" HeaderText="File name" SortExpression="UDF_FILENAME" />
    <asp:BoundField DataField="UDF_STATUS" HeaderText="Status" SortExpression="UDF_STATUS" />
    <asp:BoundField DataField="DVT_DESC" HeaderText="Device type" SortExpression="DVT_DESC" />
    <asp:BoundField DataField="UDF_ERRORTYPE" HeaderText="Error" SortExpression="UDF_ERRORTYPE" />
    <asp:BoundField DataField="UDF_FILESIZE" HeaderText="Size" SortExpression="UDF_FILESIZE" />
    <asp:BoundField DataField="DV_SERIAL" HeaderText="Serial" SortExpression="DV_SERIAL" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
