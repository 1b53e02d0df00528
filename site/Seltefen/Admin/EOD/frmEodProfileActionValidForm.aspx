<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmEodProfileActionValidForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidRow" runat="server" />
<input type="hidden" id="hidApplicationId" runat="server" />
<input type="hidden" id="hidIssuerId" runat="server" />
<input type="hidden" id="hidVA" runat="server" />
<input type="hidden" id="hidHtmlTableList" runat="server" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litApplication" runat="server" Text="Application" /> <asp:Literal ID="litDescAplication" runat="server" />
</fieldset>
<asp:Panel ID="pnlList" runat="server">
<table id="TablesList" runat="server"><tr>
<td><asp:Literal ID="litAvailable" runat="server" Text="Available" /><br /><asp:ListBox ID="lstAll" runat="server" SelectionMode="Multiple" /></td>
<td><input type="button" value="&gt;" onclick="MoveItems('<%= lstAll.ClientID %>', '<%= lstIns.ClientID %>')" /><br /><input type="button" value="&lt;" onclick="MoveItems('<%= lstIns.ClientID %>', '<%= lstAll.ClientID %>')" /></td>
<td><asp:Literal ID="litSelected" runat="server" Text="Selected" /><br /><asp:ListBox ID="lstIns" runat="server" SelectionMode="Multiple" /></td>
</tr></table>
</asp:Panel>
<asp:Button ID="btnUpdate" runat="server" Text="Update" OnClientClick="return ReturnChoice('SetValidAction');" />
<asp:Button ID="btnClose" runat="server" Text="Close" OnClientClick="window.close(); return false;" />
<script type="text/javascript" src="<%= ResolveUrl("~/Js/Pages/EOD/EodProfile.js") %>"></script>
</asp:Content>
