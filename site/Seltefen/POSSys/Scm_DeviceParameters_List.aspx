<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Scm_DeviceParameters_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsertParameter" runat="server" Text="InsertParameter" OnClick="btnInsertParameter_Click" />
<asp:GridView ID="grdScm_DeviceParameters" runat="server" AutoGenerateColumns="true" OnRowCommand="grdScm_DeviceParameters_RowCommand" OnRowDataBound="grdScm_DeviceParameters_RowDataBound" />
<uc:Paging ID="Wuc_Paginacao" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
