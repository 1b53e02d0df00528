<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ValidatorSysXLineXSectionForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<script type="text/javascript">
  // A line's image shows or hides its sections (the lines shown are kept in hidIdLineVisible across
  // postbacks). Save hands every section box pair to the page in hidLSInputs as
  // "link;line;section;system;line there;section there:..."; a box left 0 or empty counts as no link.
  function vslsLines() { return document.getElementById("<%= hidIdLineVisible.ClientID %>"); }
  function vslsShow(pLine, pShow) {
    var lRows = document.querySelectorAll("tr[idline='" + pLine + "']");
    for (var i = 0; i < lRows.length; i++) lRows[i].style.display = pShow ? "" : "none";
  }
  function vslsLoad() {
    var lShown = vslsLines().value == "" ? [] : vslsLines().value.split(",");
    for (var i = 0; i < lShown.length; i++) vslsShow(lShown[i], true);
    var lImages = document.querySelectorAll("img[idline][tpimg='0']");
    for (var i = 0; i < lImages.length; i++)
      lImages[i].onclick = function () {
        var lLine = this.getAttribute("idline"), lShown = vslsLines().value == "" ? [] : vslsLines().value.split(",");
        var lAt = lShown.indexOf(lLine);
        if (lAt >= 0) lShown.splice(lAt, 1); else lShown.push(lLine);
        vslsShow(lLine, lAt < 0);
        vslsLines().value = lShown.join(",");
      };
  }
  function vslsKeep() {
    var lInputs = [], lSections = document.querySelectorAll("input[tpvalue='LS']");
    for (var i = 0; i < lSections.length; i++) {
      var lKey = lSections[i].getAttribute("lsvalue").split(";");
      var lLine = document.querySelector("input[ldvalue='" + lKey.slice(1).join(";") + "']");
      var lLd = lLine.value == "0" ? "" : lLine.value, lLs = lSections[i].value == "0" ? "" : lSections[i].value;
      lInputs.push(lKey.join(";") + ";" + lLd + ";" + lLs);
    }
    document.getElementById("<%= hidLSInputs.ClientID %>").value = lInputs.join(":");
    return true;
  }
  window.addEventListener("load", vslsLoad);
</script>
<fieldset id="fdsMainForm" runat="server">
<input type="hidden" id="hidLSInputs" runat="server" />
<input type="hidden" id="hidIdLineVisible" runat="server" />
<table id="tabMain" runat="server"><tr><td></td></tr></table>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" OnClientClick="return vslsKeep();" />
</fieldset>
</asp:Content>
