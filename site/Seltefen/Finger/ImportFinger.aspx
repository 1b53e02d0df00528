<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ImportFinger" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <fieldset id="fdsFilterArea" runat="server">
        <asp:Literal ID="litInformation" runat="server" />
        <asp:Literal ID="litFolderImport" runat="server" />
        <input type="file" id="upl_Archive" runat="server" />
        <asp:Button ID="btnImport" runat="server" Text="Import" OnClick="btnImport_Click" />
        <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    </fieldset>
</asp:Content>
