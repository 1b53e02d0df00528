<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmMonitoringDetails" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidEditId" runat="server" />
<asp:HiddenField ID="hidProcessId" runat="server" />
<div id="InformationText" runat="server"><asp:Literal ID="litInformationText" runat="server" /></div>
<asp:Panel ID="pnlGenerationFiles" runat="server" />
<asp:Panel ID="pnlGenerationVersion" runat="server" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litProvider" runat="server" Text="Operator" /> <asp:DropDownList ID="ddlProviders" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
</fieldset>
<asp:Panel ID="pnlXml" runat="server" />
<asp:Panel ID="pnlDistribution" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
