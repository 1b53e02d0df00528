<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DeviceSupplierList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:GridView ID="grdDeviceSupplier" runat="server" AutoGenerateColumns="true" OnRowCommand="grdDeviceSupplier_RowCommand" OnRowDataBound="grdDeviceSupplier_RowDataBound" />
<asp:TextBox ID="txtDSU_CODE" runat="server" />
<asp:TextBox ID="txtDSU_NAME" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</asp:Content>
