<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DeviceGenericLog" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:DropDownList ID="ddlApplication" runat="server" />
<asp:DropDownList ID="ddlTransportProvider" runat="server" />
<asp:GridView ID="grdDeviceGenericList" runat="server" AutoGenerateColumns="true" />
<asp:TextBox ID="txtCard" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtEndHour" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtStartHour" runat="server" />
<asp:TextBox ID="txtVehicle" runat="server" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
<asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</asp:Content>
