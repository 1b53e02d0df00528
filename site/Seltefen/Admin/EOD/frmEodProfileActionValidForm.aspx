<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmEodProfileActionValidForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidRow" runat="server" />
<input type="hidden" id="hidApplicationId" runat="server" />
<input type="hidden" id="hidIssuerId" runat="server" />
<input type="hidden" id="hidVA" runat="server" />
<input type="hidden" id="hidHtmlTableList" runat="server" />
<asp:Literal ID="litApplication" runat="server" />
<asp:Literal ID="litDescAplication" runat="server" />
<asp:Literal ID="litAvailable" runat="server" />
<asp:ListBox ID="lstAll" runat="server" />
<asp:Literal ID="litSelected" runat="server" />
<asp:ListBox ID="lstIns" runat="server" />
<asp:Panel ID="pnlList" runat="server" />
<table id="TablesList" runat="server"></table>
<asp:Button ID="btnUpdate" runat="server" />
<asp:Button ID="btnClose" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
