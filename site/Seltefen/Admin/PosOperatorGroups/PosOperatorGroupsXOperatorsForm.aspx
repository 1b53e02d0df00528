<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PosOperatorGroupsXOperatorsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litPOG_DESC" runat="server" />
    <asp:ListBox ID="lstAllOperators" runat="server" SelectionMode="Multiple" onchange="SelectOperators();"></asp:ListBox>
    <asp:HiddenField ID="hidSelOperators" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <script type="text/javascript">
    // The group's operators travel in hidSelOperators ("1;2"): selected in the list on load,
    // written back whenever the selection changes.
    function SelectOperators() {
        var lList = document.getElementById('<%= lstAllOperators.ClientID %>'), lIds = [];
        for (var i = 0; i < lList.options.length; i++) if (lList.options[i].selected) lIds.push(lList.options[i].value);
        document.getElementById('<%= hidSelOperators.ClientID %>').value = lIds.join(';');
    }
    window.addEventListener('load', function () {
        var lIds = ';' + document.getElementById('<%= hidSelOperators.ClientID %>').value + ';', lList = document.getElementById('<%= lstAllOperators.ClientID %>');
        for (var i = 0; i < lList.options.length; i++) lList.options[i].selected = lIds.indexOf(';' + lList.options[i].value + ';') >= 0;
    });
    </script>
</asp:Content>
