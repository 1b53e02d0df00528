<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmEodProfileFareRuleForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnClose" runat="server" />
<asp:Button ID="btnUpdate" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Literal ID="litApplication" runat="server" />
<asp:Literal ID="litDays" runat="server" />
<asp:Literal ID="litDescAplication" runat="server" />
<asp:Literal ID="litFareGracePeriod" runat="server" />
<asp:Literal ID="litFR" runat="server" />
<asp:Literal ID="litIR" runat="server" />
<asp:ListBox ID="lstFR" runat="server" />
<asp:ListBox ID="lstIR" runat="server" />
<input type="hidden" id="hidApplicationId" runat="server" />
<input type="hidden" id="hidData" runat="server" />
<input type="hidden" id="hidFR" runat="server" />
<input type="hidden" id="hidHtmllstFR" runat="server" />
<input type="hidden" id="hidHtmllstIR" runat="server" />
<input type="hidden" id="hidIR" runat="server" />
<input type="hidden" id="hidIssuerId" runat="server" />
<input type="hidden" id="hidRow" runat="server" />
<asp:TextBox ID="txtFareGracePeriod" runat="server" />
</asp:Content>
