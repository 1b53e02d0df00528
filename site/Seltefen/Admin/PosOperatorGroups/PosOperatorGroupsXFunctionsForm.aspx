<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PosOperatorGroupsXFunctionsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <fieldset id="fdsMainForm" runat="server">
    <asp:Literal ID="litGroup" runat="server" Text="Group" />
    <span id="lblPOG_DESC" runat="server"><asp:Literal ID="litPOG_DESC" runat="server" /></span>
    <asp:Literal ID="litAvaiableFunctions" runat="server" />
    <asp:ListBox ID="lstAllFunctions" runat="server" SelectionMode="Multiple"></asp:ListBox>
    <input type="button" value="&gt;" onclick="MoveFunctions('lstAllFunctions', 'lstSelFunctions');" />
    <input type="button" value="&lt;" onclick="MoveFunctions('lstSelFunctions', 'lstAllFunctions');" />
    <asp:Literal ID="litSelectedFunctions" runat="server" />
    <asp:ListBox ID="lstSelFunctions" runat="server" SelectionMode="Multiple"></asp:ListBox>
    <asp:HiddenField ID="hidSelFunctions" runat="server" />
    <asp:Button ID="btnFilter" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    </fieldset>
    <script type="text/javascript">
    // The group's functions travel in hidSelFunctions ("1;2"): shown in the selected list on load,
    // written back whenever functions move between the lists.
    function FunctionsList(pId) { return document.getElementById('<%= lstAllFunctions.ClientID %>'.replace('lstAllFunctions', pId)); }
    function MoveFunctions(pFrom, pTo) {
        var lFrom = FunctionsList(pFrom), lTo = FunctionsList(pTo);
        for (var i = lFrom.options.length - 1; i >= 0; i--)
            if (lFrom.options[i].selected) { lFrom.options[i].selected = false; lTo.appendChild(lFrom.options[i]); }
        var lIds = [];
        for (var j = 0; j < FunctionsList('lstSelFunctions').options.length; j++) lIds.push(FunctionsList('lstSelFunctions').options[j].value);
        document.getElementById('<%= hidSelFunctions.ClientID %>').value = lIds.join(';');
    }
    window.addEventListener('load', function () {
        var lIds = ';' + document.getElementById('<%= hidSelFunctions.ClientID %>').value + ';', lAll = FunctionsList('lstAllFunctions');
        for (var i = 0; i < lAll.options.length; i++) lAll.options[i].selected = lIds.indexOf(';' + lAll.options[i].value + ';') >= 0;
        MoveFunctions('lstAllFunctions', 'lstSelFunctions');
    });
    </script>
</asp:Content>
