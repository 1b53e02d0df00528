<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_Products_Form" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<uc:Paging ID="Wuc_Paginacao" runat="server" />
<uc:Paging ID="Uc_Paginacao1" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:DropDownList ID="ddlCardApplicationAction" runat="server" />
<asp:DropDownList ID="ddlCondition" runat="server" />
<asp:DropDownList ID="ddlGroup" runat="server" />
<asp:DropDownList ID="ddlLocation" runat="server" />
<asp:DropDownList ID="ddlMainGroup" runat="server" />
<asp:DropDownList ID="ddlRechargeApplication" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:GridView ID="grdPos_DeviceXDeviceConditions" runat="server" AutoGenerateColumns="true" />
<asp:GridView ID="grdPos_LocationsXProducts" runat="server" AutoGenerateColumns="true" />
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Panel ID="pnlTabs" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:TextBox ID="txtLongDescription" runat="server" />
<asp:TextBox ID="txtPrice" runat="server" />
<asp:TextBox ID="txtSellMaxValue" runat="server" />
<asp:TextBox ID="txtSellMinValue" runat="server" />
<asp:TextBox ID="txtShortDescription" runat="server" />
<asp:Button ID="DeviceXCodition_btnBack" runat="server" Text="iceXCodition_btnBack" OnClick="DeviceXCodition_btnBack_Click" />
<asp:Button ID="DeviceXCodition_btnFilter" runat="server" Text="iceXCodition_btnFilter" OnClick="DeviceXCodition_btnFilter_Click" />
<asp:Button ID="DeviceXCodition_btnInsert" runat="server" Text="iceXCodition_btnInsert" OnClick="DeviceXCodition_btnInsert_Click" />
<asp:Button ID="LocationXProducts_btnBack" runat="server" Text="ationXProducts_btnBack" OnClick="LocationXProducts_btnBack_Click" />
<asp:Button ID="LocationXProducts_btnInsert" runat="server" Text="ationXProducts_btnInsert" OnClick="LocationXProducts_btnInsert_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
