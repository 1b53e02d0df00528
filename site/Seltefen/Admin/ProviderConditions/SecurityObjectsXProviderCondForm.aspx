<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SecurityObjectsXProviderCondForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<div id="HTML_UL_LI" runat="server"></div>
<div id="HTML_ITEM_CONECTION" runat="server"></div>
<input type="hidden" id="hidProviderConditionId" runat="server" />
<input type="hidden" id="hidProviderConditionName" runat="server" />
<input type="hidden" id="hidProviderSecurityObject" runat="server" />
<input type="hidden" id="hidSOIds" runat="server" />
<asp:Literal ID="litDescGroup" runat="server" />
<div id="litVlGroup" runat="server"></div>
<div id="DivTreeView" runat="server"></div>
<asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
<asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
