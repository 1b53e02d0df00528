<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmRequestReportList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidExternalSystemId" runat="server" />
<input type="hidden" id="hidExternalUserId" runat="server" />
<input type="hidden" id="hidIntervalRefresh" runat="server" />
<fieldset id="fdsFilterArea" runat="server">Quantidade: <asp:DropDownList ID="ddlQtdRecord" runat="server" /></fieldset>
<div id="DivGrid" runat="server"></div>
</asp:Content>
