<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschUserGroupPermissionsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidGroupId" runat="server" />
<input type="hidden" id="hidSOIds" runat="server" />
<fieldset id="fdsMainForm" runat="server">
<asp:Literal ID="litDescGroup" runat="server" Text="Permissões do grupo" /> <div id="litVlGroup" runat="server"></div>
<div id="DivTreeView" runat="server"></div>
</fieldset>
<asp:Button ID="btnUpdate" runat="server" Text="Salvar" OnClientClick="return SaveSecurityObjects();" OnClick="btnUpdate_Click" />
<asp:Button ID="btnCancel" runat="server" Text="Voltar" OnClick="btnCancel_Click" />
<script type="text/javascript">
// A box (myname VIS_<object>) checks or unchecks the boxes of the objects below it (fathername VIS_<object>).
function ControlCheck(pBox) {
    var lChildren = document.querySelectorAll('input[fathername="' + pBox.getAttribute('myname') + '"]');
    for (var i = 0; i < lChildren.length; i++) {
        lChildren[i].checked = pBox.checked;
        ControlCheck(lChildren[i]);
    }
}
// Save posts every object's permission as "object;1111" (checked) or "object;0000", comma-separated.
function SaveSecurityObjects() {
    var lBoxes = document.querySelectorAll('input[myname]'), lRows = [];
    for (var i = 0; i < lBoxes.length; i++)
        lRows.push(lBoxes[i].getAttribute('myname').split('_')[1] + ';' + (lBoxes[i].checked ? '1111' : '0000'));
    document.querySelector('input[id$="hidSOIds"]').value = lRows.join(',');
    return true;
}
</script>
</asp:Content>
