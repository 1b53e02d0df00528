<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SamXTransportProvidersForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<script type="text/javascript">
  // The arrows move SAMs between the available and the linked list in the browser; Save hands both lists to
  // the page as ":iss|stp|snr|tp:..." in hidAvailable and hidLinked (nothing stays selected, so only the
  // lists as rendered are posted).
  function samMove(pFrom, pTo, pAll) {
    var lFrom = document.getElementById(pFrom), lTo = document.getElementById(pTo);
    for (var i = 0; i < lFrom.options.length; i++)
      if (pAll || lFrom.options[i].selected) { lTo.appendChild(lFrom.options[i]); i--; }
    return false;
  }
  function samKeep() {
    var lLists = [["<%= lstSAM_AVAILABLE.ClientID %>", "<%= hidAvailable.ClientID %>"], ["<%= lstSAM_LINKED.ClientID %>", "<%= hidLinked.ClientID %>"]];
    for (var l = 0; l < lLists.length; l++) {
      var lList = document.getElementById(lLists[l][0]), lValue = "";
      for (var i = 0; i < lList.options.length; i++) { lValue += ":" + lList.options[i].value; lList.options[i].selected = false; }
      document.getElementById(lLists[l][1]).value = lValue;
    }
    return true;
  }
</script>
<fieldset id="fdsMainForm" runat="server">
<asp:Literal ID="litSELECTTP" runat="server" />
<div id="fldISS_ID" runat="server">
<asp:Literal ID="litISS_ID" runat="server" />
<asp:DropDownList ID="ddlISS_ID" runat="server" />
</div>
<asp:Literal ID="litSTP_ID" runat="server" />
<asp:DropDownList ID="ddlSTP_ID" runat="server" />
<asp:Literal ID="litSAM_SNRSTART" runat="server" />
<asp:TextBox ID="txtSAM_SNRSTART" runat="server" />
<asp:Literal ID="litSAM_SNREND" runat="server" />
<asp:TextBox ID="txtSAM_SNREND" runat="server" />
<asp:Literal ID="litSAM_INTSNR" runat="server" />
<asp:TextBox ID="txtSAM_INTSNR" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Literal ID="litSAM_AVAILABLE" runat="server" />
<asp:CheckBox ID="chkSAM_SELECTALL" runat="server" AutoPostBack="true" OnCheckedChanged="chkSAM_SELECTALL_Click" />
<asp:ListBox ID="lstSAM_AVAILABLE" runat="server" SelectionMode="Multiple" />
<asp:ImageButton ID="btnAssociateAll" runat="server" AlternateText="&gt;&gt;" OnClientClick="return samMove('ctl00_ContentPlaceHolder1_lstSAM_AVAILABLE', 'ctl00_ContentPlaceHolder1_lstSAM_LINKED', true);" />
<asp:ImageButton ID="btnAssociateSelected" runat="server" AlternateText="&gt;" OnClientClick="return samMove('ctl00_ContentPlaceHolder1_lstSAM_AVAILABLE', 'ctl00_ContentPlaceHolder1_lstSAM_LINKED', false);" />
<asp:ImageButton ID="btnRemoveSelected" runat="server" AlternateText="&lt;" OnClientClick="return samMove('ctl00_ContentPlaceHolder1_lstSAM_LINKED', 'ctl00_ContentPlaceHolder1_lstSAM_AVAILABLE', false);" />
<asp:ImageButton ID="btnRemoveAll" runat="server" AlternateText="&lt;&lt;" OnClientClick="return samMove('ctl00_ContentPlaceHolder1_lstSAM_LINKED', 'ctl00_ContentPlaceHolder1_lstSAM_AVAILABLE', true);" />
<asp:Literal ID="litSAM_LINKED" runat="server" />
<asp:Literal ID="litTP_ID" runat="server" />
<asp:DropDownList ID="ddlTP_ID" runat="server" OnSelectedIndexChanged="ddlTP_ID_SelectedIndexChanged" AutoPostBack="true" />
<asp:ListBox ID="lstSAM_LINKED" runat="server" SelectionMode="Multiple" />
<asp:HiddenField ID="hidAvailable" runat="server" />
<asp:HiddenField ID="hidLinked" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" OnClientClick="return samKeep();" />
</fieldset>
</asp:Content>
