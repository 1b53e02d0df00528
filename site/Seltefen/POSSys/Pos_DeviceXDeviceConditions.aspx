<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DeviceXDeviceConditions" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:DropDownList ID="ddlCondition" runat="server"></asp:DropDownList>
    <asp:Button ID="btnInsertCondition" runat="server" />
    <asp:GridView ID="grdPos_DeviceXDeviceConditions" runat="server" OnRowCommand="grdPos_DeviceXDeviceConditions_RowCommand" OnRowDataBound="grdPos_DeviceXDeviceConditions_RowDataBound"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao" runat="server" />
    <div id="fdsFilterArea" runat="server"></div>
</asp:Content>
