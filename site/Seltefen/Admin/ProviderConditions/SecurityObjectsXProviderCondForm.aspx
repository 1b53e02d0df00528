<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SecurityObjectsXProviderCondForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsMainForm" runat="server">
<input type="hidden" id="hidProviderConditionId" runat="server" />
<input type="hidden" id="hidProviderConditionName" runat="server" />
<input type="hidden" id="hidProviderSecurityObject" runat="server" />
<input type="hidden" id="hidSOIds" runat="server" />
<asp:Literal ID="litDescGroup" runat="server" Text="Condition" />
<span id="litVlGroup" runat="server"></span>
<%-- The security objects as a tree; each object below the first level has a "VIS" box named VIS_<object>
     whose fathername is VIS_<parent>. --%>
<div id="DivTreeView" runat="server"></div>
<asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" OnClientClick="return KeepRights();" />
<asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
</fieldset>
<script type="text/javascript">
    // A box checked checks its parents' boxes; a box unchecked unchecks its children's.
    function Boxes() { return document.getElementById('<%= DivTreeView.ClientID %>').querySelectorAll('input[type=checkbox]'); }
    function ControlCheck(pBox) {
        var lBoxes = Boxes();
        for (var i = 0; i < lBoxes.length; i++) {
            if (pBox.checked && lBoxes[i].getAttribute('myname') == pBox.getAttribute('fathername') && !lBoxes[i].checked) { lBoxes[i].checked = true; ControlCheck(lBoxes[i]); }
            if (!pBox.checked && lBoxes[i].getAttribute('fathername') == pBox.getAttribute('myname') && lBoxes[i].checked) { lBoxes[i].checked = false; ControlCheck(lBoxes[i]); }
        }
    }
    // Save: every object with its permission, "object;1" checked or "object;0", "," between them.
    function KeepRights() {
        var lBoxes = Boxes(), lItems = [];
        for (var i = 0; i < lBoxes.length; i++) lItems.push(lBoxes[i].getAttribute('myname').split('_')[1] + ';' + (lBoxes[i].checked ? '1' : '0'));
        document.getElementById('<%= hidSOIds.ClientID %>').value = lItems.join(',');
        return true;
    }
</script>
</asp:Content>
