<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmEodProfileFareRuleForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidApplicationId" runat="server" />
<input type="hidden" id="hidData" runat="server" />
<input type="hidden" id="hidFR" runat="server" />
<input type="hidden" id="hidHtmllstFR" runat="server" />
<input type="hidden" id="hidHtmllstIR" runat="server" />
<input type="hidden" id="hidIR" runat="server" />
<input type="hidden" id="hidIssuerId" runat="server" />
<input type="hidden" id="hidRow" runat="server" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litApplication" runat="server" Text="Application" /> <asp:Literal ID="litDescAplication" runat="server" />
</fieldset>
<asp:Literal ID="litFR" runat="server" Text="Fare rule" /><br /><asp:ListBox ID="lstFR" runat="server" /><br />
<asp:Literal ID="litIR" runat="server" Text="Integration rule" /><br /><asp:ListBox ID="lstIR" runat="server" /><br />
<asp:Literal ID="litFareGracePeriod" runat="server" Text="Grace period" /> <asp:TextBox ID="txtFareGracePeriod" runat="server" /> <asp:Literal ID="litDays" runat="server" Text="min" />
<asp:Button ID="btnUpdate" runat="server" Text="Update" OnClientClick="return ReturnChoice();" />
<asp:Button ID="btnClose" runat="server" Text="Close" OnClientClick="window.close(); return false;" />
<script type="text/javascript">
// Hands the chosen fare rule, integration rule and grace period back to the profile form's row
// (frmEodProfileForm.aspx, SetRule).
function ReturnChoice() {
    var lFR = document.getElementById('<%= lstFR.ClientID %>'), lIR = document.getElementById('<%= lstIR.ClientID %>');
    if (lFR.selectedIndex < 0 || lIR.selectedIndex < 0) return false;
    window.opener.SetRule(document.getElementById('<%= hidRow.ClientID %>').value, lFR.value, lFR.options[lFR.selectedIndex].text,
        lIR.value, lIR.options[lIR.selectedIndex].text, document.getElementById('<%= txtFareGracePeriod.ClientID %>').value);
    window.close();
    return false;
}
</script>
</asp:Content>
