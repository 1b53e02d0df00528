<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.FileStatusList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litStartDate" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:Literal ID="litEndDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:Literal ID="litFileName" runat="server" />
<asp:TextBox ID="txtFilename" runat="server" />
<asp:Literal ID="litDeviceType" runat="server" />
<asp:DropDownList ID="ddlDeviceType" runat="server" />
<asp:Literal ID="litDevice" runat="server" />
<asp:TextBox ID="txtDevice" runat="server" />
<asp:Literal ID="litTransportProvider" runat="server" />
<asp:DropDownList ID="ddlTransportProvider" runat="server" />
<asp:Literal ID="litDepot" runat="server" />
<asp:TextBox ID="txtDepot" runat="server" />
<asp:Literal ID="litLocation" runat="server" />
<asp:TextBox ID="txtLocation" runat="server" />
<asp:Literal ID="Literal1" runat="server" />
<asp:DropDownList ID="lstStatus" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
<asp:ListBox ID="lstErrors" runat="server" />
<asp:Literal ID="litSerial" runat="server" />
<asp:TextBox ID="txtSerial" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
<asp:GridView ID="grdUsageDataFile" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdUsageDataFile_RowDataBound" />
<div id="rqdInitDate" runat="server"></div>
<div id="rqdEndDate" runat="server"></div>
<div id="rqdFileName" runat="server"></div>
<div id="rqdAllEmpty" runat="server"></div>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
