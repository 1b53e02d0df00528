<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExportLineFareTypeForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <input type="hidden" id="hidIntegrationOrigDrop" runat="server" />
    <asp:Label ID="lblNotRegister" runat="server" />
    <asp:Label ID="litLine" runat="server" />
    <asp:Label ID="litGroupLine" runat="server" />
    <asp:Literal ID="litDestinationLine" runat="server" />
    <asp:DropDownList ID="ddlDestinationLine" runat="server"></asp:DropDownList>
    <asp:Label ID="lblIntegrationOrig" runat="server" />
    <asp:DropDownList ID="ddlIntegrationOriginLine" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlIntegrationOriginLineGroups" runat="server"></asp:DropDownList>
    <asp:Literal ID="litSessionIn" runat="server" />
    <asp:TextBox ID="txtSessionIn" runat="server" />
    <asp:Literal ID="litBilletType" runat="server" />
    <asp:TextBox ID="txtBilletType" runat="server" />
    <asp:Literal ID="litSessionOut" runat="server" />
    <asp:TextBox ID="txtSessionOut" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
