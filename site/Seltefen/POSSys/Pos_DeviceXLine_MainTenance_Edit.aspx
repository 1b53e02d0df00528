<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DeviceXLine_MainTenance_Edit" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litTerminalSelected" runat="server" />
    <asp:Literal ID="litLine" runat="server" />
    <asp:GridView ID="grdLine" runat="server" OnRowCommand="grdLine_RowCommand" OnRowDataBound="grdLine_RowDataBound"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:Button ID="btnUpdate" runat="server" OnClick="btnUpdate_Click" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
