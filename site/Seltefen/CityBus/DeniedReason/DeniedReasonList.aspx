<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DeniedReasonList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litVehicle" runat="server" />
<asp:TextBox ID="txtVehicle" runat="server" />
<asp:Literal ID="litCard" runat="server" />
<asp:TextBox ID="txtCard" runat="server" />
<asp:Literal ID="litStartDate" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtStartHour" runat="server" />
<asp:Literal ID="litEndDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtEndHour" runat="server" />
<asp:Literal ID="litDeniedReasonMode" runat="server" />
<asp:DropDownList ID="ddlDeniedReasonMode" runat="server" OnSelectedIndexChanged="ddlDeniedReasonMode_SelectedIndexChanged" AutoPostBack="true" />
<asp:Literal ID="litDeniedReason" runat="server" />
<asp:DropDownList ID="ddlDeniedReason" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" Text="Clear" />
<asp:GridView ID="grdDeniedReasonList" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdDeniedReasonList_RowDataBound" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
