<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SAPIntegrationLogList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litTripId" runat="server" />
<asp:Literal ID="litTripIdValue" runat="server" />
<asp:Literal ID="litDate" runat="server" />
<asp:Literal ID="litDateValue" runat="server" />
<asp:Literal ID="litLine" runat="server" />
<asp:Literal ID="litLineValue" runat="server" />
<asp:Literal ID="litDriver" runat="server" />
<asp:Literal ID="litDriverValue" runat="server" />
<asp:Literal ID="litVehicle" runat="server" />
<asp:Literal ID="litVehicleValue" runat="server" />
<asp:Literal ID="litDirection" runat="server" />
<asp:Literal ID="litDirectionValue" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:Literal ID="litStatusValue" runat="server" />
<div id="logSIDT" runat="server"></div>
<asp:Literal ID="litStart" runat="server" />
<asp:Literal ID="litStartValue" runat="server" />
<asp:Literal ID="litSuccess" runat="server" />
<asp:Literal ID="litSuccessValue" runat="server" />
<asp:Literal ID="litEnd" runat="server" />
<asp:Literal ID="litEndValue" runat="server" />
<asp:Literal ID="litError" runat="server" />
<asp:Literal ID="litErrorValue" runat="server" />
<asp:Literal ID="litDuration" runat="server" />
<asp:Literal ID="litDurationValue" runat="server" />
<asp:Literal ID="litTotal" runat="server" />
<asp:Literal ID="litTotalValue" runat="server" />
<div id="logSIMT" runat="server"></div>
<asp:Literal ID="litPageSize" runat="server" />
<asp:TextBox ID="txtPageSize" runat="server" />
<asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="Refresh" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<asp:GridView ID="grdSAPIntegrationLog" runat="server" OnRowCommand="grdSAPIntegrationLog_RowCommand" OnRowDataBound="grdSAPIntegrationLog_RowDataBound" AutoGenerateColumns="true" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
