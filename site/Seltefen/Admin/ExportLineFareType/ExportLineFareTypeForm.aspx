<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExportLineFareTypeForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <input type="hidden" id="hidIntegrationOrigDrop" runat="server" />
    <div id="fdsMainForm" runat="server">
    <asp:Literal ID="litDestinationLine" runat="server" Text="Destination line" />
    <asp:DropDownList ID="ddlDestinationLine" runat="server"></asp:DropDownList>
    <asp:Label ID="lblIntegrationOrig" runat="server" Text="Origin" />
    <input type="radio" id="rbNC" name="rbOrig" runat="server" /><asp:Label ID="lblNotRegister" runat="server" Text="None" />
    <input type="radio" id="rbLine" name="rbOrig" runat="server" /><asp:Label ID="litLine" runat="server" Text="Line" />
    <input type="radio" id="rbLineGroups" name="rbOrig" runat="server" /><asp:Label ID="litGroupLine" runat="server" Text="Line group" />
    <asp:DropDownList ID="ddlIntegrationOriginLine" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlIntegrationOriginLineGroups" runat="server"></asp:DropDownList>
    <asp:Literal ID="litSessionIn" runat="server" Text="Entry section" />
    <asp:TextBox ID="txtSessionIn" runat="server" />
    <asp:Literal ID="litBilletType" runat="server" Text="Ticket type" />
    <asp:TextBox ID="txtBilletType" runat="server" />
    <asp:Literal ID="litSessionOut" runat="server" Text="Exit section" />
    <asp:TextBox ID="txtSessionOut" runat="server" />
    <asp:Literal ID="litStatus" runat="server" Text="Status" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    </div>
</asp:Content>
