<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DeviceFirmwareVersionList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litDVT_ID" runat="server" />
<asp:DropDownList ID="ddlDVT_ID" runat="server" />
<asp:Literal ID="litDSU_CODE" runat="server" />
<asp:DropDownList ID="ddlDSU_CODE" runat="server" />
<asp:Literal ID="litDFV_VERSION" runat="server" />
<asp:TextBox ID="txtDFV_VERSION" runat="server" />
<asp:Literal ID="litDFV_DATESTART" runat="server" />
<asp:TextBox ID="txtDFV_DATESTART" runat="server" />
<asp:Literal ID="litDFV_DATEEND" runat="server" />
<asp:TextBox ID="txtDFV_DATEEND" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:GridView ID="grdDeviceFirmwareVersion" runat="server" AutoGenerateColumns="true" OnRowCommand="grdDeviceFirmwareVersion_RowCommand" OnRowDataBound="grdDeviceFirmwareVersion_RowDataBound" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
