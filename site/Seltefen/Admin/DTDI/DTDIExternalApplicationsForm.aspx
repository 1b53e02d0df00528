<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DTDIExternalApplicationsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:Literal ID="litIssuerOrig" runat="server" />
    <asp:DropDownList ID="ddlIssuerOrig" runat="server"></asp:DropDownList>
    <asp:Literal ID="litApplicationOrig" runat="server" />
    <asp:TextBox ID="txtApplicationOrig" runat="server" />
    <asp:Literal ID="litIssuerDest" runat="server" />
    <asp:DropDownList ID="ddlIssuerDest" runat="server"></asp:DropDownList>
    <asp:Literal ID="litApplicationDest" runat="server" />
    <asp:TextBox ID="txtApplicationDest" runat="server" />
    <asp:Literal ID="litItgQty" runat="server" />
    <asp:TextBox ID="txtItgQty" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:GridView ID="grdExternalApps" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdExternalApps_RowDataBound" OnRowCommand="grdExternalApps_RowCommand"></asp:GridView>
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
