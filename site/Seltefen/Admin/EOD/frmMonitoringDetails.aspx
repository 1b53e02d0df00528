<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmMonitoringDetails" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidEditId" runat="server" />
<asp:HiddenField ID="hidProcessId" runat="server" />
<asp:Panel ID="pnlGenerationFiles" runat="server" />
<asp:Panel ID="pnlGenerationVersion" runat="server" />
<asp:Literal ID="litProvider" runat="server" />
<asp:DropDownList ID="ddlProviders" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
<asp:Panel ID="pnlXml" runat="server" />
<asp:Panel ID="pnlDistribution" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Literal ID="litInformationText" runat="server" />
<div id="InformationText" runat="server"></div>
</asp:Content>
