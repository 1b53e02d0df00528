<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ValidatorSysXDisplaysMTForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<script type="text/javascript">
  // hidVsDm holds the matrix as "display;issuer=app|display;app|display:display;issuer=..." (one entry a
  // cell, one "app|display" pair a box pair of the cell). On load the boxes show it (a cell gets one more
  // box pair for each further pair, as its "add" image gives); Save writes the boxes back into it.
  function vsdmPair(pCell, pKey, pApp, pVdm) {
    var lBoxes = [["app", pApp], ["vdm", pVdm]];
    for (var i = 0; i < 2; i++) {
      var lBox = document.createElement("input");
      lBox.type = "text"; lBox.maxLength = 4; lBox.style.width = "38%"; lBox.style.textAlign = "center";
      lBox.setAttribute("tpvalue", lBoxes[i][0]); lBox.setAttribute("displayxsys", pKey); lBox.value = lBoxes[i][1];
      pCell.appendChild(lBox);
    }
  }
  function vsdmBoxes(pKey, pType) {
    return document.querySelectorAll("input[displayxsys='" + pKey + "'][tpvalue='" + pType + "']");
  }
  function vsdmLoad() {
    var lHidden = document.getElementById("<%= hidVsDm.ClientID %>");
    var lEntries = lHidden.value == "" ? [] : lHidden.value.split(":");
    for (var e = 0; e < lEntries.length; e++) {
      var lKey = lEntries[e].split("=")[0], lPairs = lEntries[e].split("=")[1].split(";");
      var lApps = vsdmBoxes(lKey, "app");
      if (lApps.length == 0) continue;
      for (var p = 0; p < lPairs.length; p++) {
        var lPair = lPairs[p].split("|");
        if (p == 0) { lApps[0].value = lPair[0]; vsdmBoxes(lKey, "vdm")[0].value = lPair[1]; }
        else vsdmPair(lApps[0].parentNode, lKey, lPair[0], lPair[1]);
      }
    }
    var lAdds = document.getElementsByName("AddNewLine");
    for (var a = 0; a < lAdds.length; a++)
      lAdds[a].onclick = function () { vsdmPair(this.parentNode.parentNode, this.getAttribute("displayxsys"), "", ""); };
  }
  function vsdmKeep() {
    var lEntries = [], lKeys = [];
    var lApps = document.querySelectorAll("input[tpvalue='app']");
    for (var i = 0; i < lApps.length; i++) {
      var lKey = lApps[i].getAttribute("displayxsys");
      if (lKeys.indexOf(lKey) >= 0) continue;
      lKeys.push(lKey);
      var lCellApps = vsdmBoxes(lKey, "app"), lCellVdms = vsdmBoxes(lKey, "vdm"), lPairs = [];
      for (var p = 0; p < lCellApps.length; p++)
        if (lCellApps[p].value != "" || lCellVdms[p].value != "") lPairs.push(lCellApps[p].value + "|" + lCellVdms[p].value);
      if (lPairs.length > 0) lEntries.push(lKey + "=" + lPairs.join(";"));
    }
    document.getElementById("<%= hidVsDm.ClientID %>").value = lEntries.join(":");
    return true;
  }
  window.addEventListener("load", vsdmLoad);
</script>
<fieldset id="fdsMainForm" runat="server">
<input type="hidden" id="hidVsDm" runat="server" />
<table id="tabMain" runat="server"><tr><td></td></tr></table>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" OnClientClick="return vsdmKeep();" />
</fieldset>
</asp:Content>
