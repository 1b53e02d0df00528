<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DeviceXReceipt_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnInsertReceipt" runat="server" OnClick="btnInsertReceipt_Click" />
    <asp:GridView ID="grdPos_DeviceXReceipt" runat="server" OnRowCommand="grdPos_DeviceXReceipt_RowCommand" OnRowDataBound="grdPos_DeviceXReceipt_RowDataBound"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao" runat="server" />
    <div id="fdsFilterArea" runat="server"></div>
</asp:Content>
