<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ValidatorDisplayForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<script type="text/javascript">
  // The display editor talks to ValidatorDisplayForm_Async.aspx: TP=1 gives the LED setting's timings
  // (ddlConfig), TP=3 the address of the background image (ddlBackgroundImage), TP=2 saves the display sent
  // as JSON (Id, Desc, Image, Config, Details: one text a key) and answers IdReturn (-1 on error) and
  // DsReturn. hidConfigs holds the texts of the display opened for editing.
  function vdAsync(pTp, pQuery, pBody, pDone) {
    var lRequest = new XMLHttpRequest();
    lRequest.open(pBody == null ? "GET" : "POST", "ValidatorDisplayForm_Async.aspx?TP=" + pTp + pQuery);
    lRequest.setRequestHeader("Content-Type", "text/plain");
    lRequest.onload = function () { pDone(lRequest.responseText); };
    lRequest.send(pBody);
  }
  function vdField(pId) { return document.getElementById("ctl00_ContentPlaceHolder1_" + pId); }
  function vdConfig() {
    var lConfig = vdField("ddlConfig").value;
    if (lConfig == "-1") { document.getElementById("vdLed").innerHTML = ""; return; }
    vdAsync(1, "&VLS_ID=" + lConfig, null, function (pText) { document.getElementById("vdLed").innerHTML = pText; });
  }
  function vdImage() {
    var lImage = vdField("ddlBackgroundImage").value, lPreview = document.getElementById("vdPreview");
    if (lImage == "-1") { lPreview.style.backgroundImage = ""; return; }
    vdAsync(3, "", JSON.stringify({ Image: lImage }), function (pText) {
      var lAnswer = JSON.parse(pText);
      if (lAnswer.IdReturn == "0") lPreview.style.backgroundImage = "url('" + lAnswer.DsReturn + "')";
      else if (lAnswer.IdReturn == "-1") alert(lAnswer.DsReturn);
    });
  }
  // One row of texts: font, size, colour, text, left, top and bottom margins.
  function vdAddText(pText) {
    pText = pText || { FontId: vdField("hidIdFontDefault").value, FontSize: "12", Color: "#000000", Text: "", MarginLeft: "1", MarginTop: "0", MarginBotton: "0" };
    var lRow = document.getElementById("vdTexts").insertRow(-1);
    var lFont = vdField("ddlConfigDtDispFont").cloneNode(true);
    lFont.removeAttribute("id"); lFont.removeAttribute("name"); lFont.className = "vdFontId"; lFont.value = pText.FontId;
    lRow.insertCell(-1).appendChild(lFont);
    var lKeys = ["FontSize", "Color", "Text", "MarginLeft", "MarginTop", "MarginBotton"];
    for (var i = 0; i < lKeys.length; i++) {
      var lBox = document.createElement("input");
      lBox.type = "text"; lBox.className = "vd" + lKeys[i]; lBox.value = pText[lKeys[i]] == null ? "" : pText[lKeys[i]];
      lRow.insertCell(-1).appendChild(lBox);
    }
    var lRemove = document.createElement("input");
    lRemove.type = "button"; lRemove.value = "x"; lRemove.onclick = function () { lRow.parentNode.removeChild(lRow); };
    lRow.insertCell(-1).appendChild(lRemove);
  }
  // The dynamic field chosen goes at the end of the last text.
  function vdAddField() {
    var lTexts = document.querySelectorAll("#vdTexts .vdText");
    if (lTexts.length > 0) lTexts[lTexts.length - 1].value += vdField("SelDynamicField").value;
  }
  function vdSave() {
    var lDisplay = { Id: vdField("txtId").value, Desc: vdField("txtDesc").value, Image: vdField("ddlBackgroundImage").value,
                     Config: vdField("ddlConfig").value, Details: {} };
    var lRows = document.getElementById("vdTexts").rows;
    for (var r = 0; r < lRows.length; r++) {
      var lText = {}, lKeys = ["FontId", "FontSize", "Color", "Text", "MarginLeft", "MarginTop", "MarginBotton"];
      for (var i = 0; i < lKeys.length; i++) lText[lKeys[i]] = lRows[r].querySelector(".vd" + lKeys[i]).value;
      lDisplay.Details[String(r)] = lText;
    }
    vdAsync(2, "", JSON.stringify(lDisplay), function (pText) {
      var lAnswer = JSON.parse(pText);
      alert(lAnswer.DsReturn);
      if (lAnswer.IdReturn != "-1") { vdField("txtId").value = lAnswer.IdReturn; vdField("hidRowId").value = lAnswer.IdReturn; }
    });
  }
  window.addEventListener("load", function () {
    var lTexts = vdField("hidConfigs").value == "" ? {} : JSON.parse(vdField("hidConfigs").value);
    for (var lKey in lTexts) vdAddText(lTexts[lKey]);
    vdConfig(); vdImage();
  });
</script>
<asp:HiddenField ID="hidRowId" runat="server" />
<asp:HiddenField ID="hidConfigs" runat="server" />
<asp:HiddenField ID="hidDsFontDefault" runat="server" />
<asp:HiddenField ID="hidIdFontDefault" runat="server" />
<asp:TextBox ID="txtId" runat="server" />
<asp:TextBox ID="txtDesc" runat="server" />
<asp:DropDownList ID="ddlConfig" runat="server" onchange="vdConfig();" />
<div id="vdLed"></div>
<asp:DropDownList ID="ddlBackgroundImage" runat="server" onchange="vdImage();" />
<div id="vdPreview" style="width:320px;height:240px;background-repeat:no-repeat;"></div>
<asp:DropDownList ID="ddlConfigDtDispFont" runat="server" style="display:none" />
<table>
  <thead><tr><th>Font</th><th>Size</th><th>Colour</th><th>Text</th><th>Left</th><th>Top</th><th>Bottom</th><th></th></tr></thead>
  <tbody id="vdTexts"></tbody>
</table>
<input type="button" value="Add text" onclick="vdAddText();" />
<select id="SelDynamicField" runat="server"></select>
<input type="button" value="Add field" onclick="vdAddField();" />
<input type="button" id="btnSave" runat="server" onclick="vdSave();" />
</asp:Content>
