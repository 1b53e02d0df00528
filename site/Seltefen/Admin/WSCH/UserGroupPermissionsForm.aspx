<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschUserGroupPermissionsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <input type="hidden" id="hidGroupId" runat="server" />
    <input type="hidden" id="hidSOIds" runat="server" />
    <asp:Literal ID="litDescGroup" runat="server" />
    <div id="litVlGroup" runat="server"></div>
    <div id="DivTreeView" runat="server"></div>
    <asp:Button ID="btnUpdate" runat="server" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
