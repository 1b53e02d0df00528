<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DeviceXPaymentModes" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:DropDownList ID="ddlPaymentMode" runat="server"></asp:DropDownList>
    <asp:GridView ID="grdPos_DeviceXPaymentModes" runat="server" OnRowCommand="grdPos_DeviceXPaymentModes_RowCommand" OnRowDataBound="grdPos_DeviceXPaymentModes_RowDataBound"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
