<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DeviceGenericLog" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
Transport provider <asp:DropDownList ID="ddlTransportProvider" runat="server" />
Application <asp:DropDownList ID="ddlApplication" runat="server" />
Vehicle <asp:TextBox ID="txtVehicle" runat="server" />
Card <asp:TextBox ID="txtCard" runat="server" />
From <asp:TextBox ID="txtStartDate" runat="server" /> <asp:TextBox ID="txtStartHour" runat="server" />
To <asp:TextBox ID="txtEndDate" runat="server" /> <asp:TextBox ID="txtEndHour" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
<asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
</fieldset>
<%-- the columns of the export (ToXLSX) --%>
<asp:GridView ID="grdDeviceGenericList" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdDeniedReasonList_RowDataBound">
  <Columns>
    <asp:BoundField DataField="TP_DESC" HeaderText="Transport provider" />
    <asp:BoundField DataField="VEH_ID" HeaderText="Vehicle" />
    <asp:BoundField DataField="CARD" HeaderText="Card" />
    <asp:BoundField DataField="APP_DESCSHORT" HeaderText="Application" />
    <asp:BoundField DataField="DGL_DATETIME" HeaderText="Date" />
    <asp:BoundField DataField="DGL_MESSAGE" HeaderText="Message" />
    <asp:BoundField DataField="DGL_INTERRORTYPE" HeaderText="Error" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
