<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineIntegrationGroupForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:HiddenField ID="hidListIntegrationsSel" runat="server" />
    <div id="fdsMainForm" runat="server">
    <asp:Literal ID="litDescription" runat="server" Text="Description" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litStatus" runat="server" Text="Status" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" OnClientClick="KeepIntegrations();" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    </div>
    <%-- Shown once the group has an id: the ids of the chosen integrations go to hidListIntegrationsSel, ";" between them. --%>
    <div id="tabs" runat="server">
        <asp:Literal ID="litDescriptionLineDetails" runat="server" Text="Integrations" />
        <table id="Table1" runat="server"><tr>
            <td><asp:Literal ID="litAvailableIntegration" runat="server" Text="Available" /><br />
                <asp:ListBox ID="lstAllIntegrations" runat="server" SelectionMode="Multiple"></asp:ListBox></td>
            <td><input type="button" value="&gt;" onclick="MoveIntegrations('lstAll', 'lstSel')" /><br />
                <input type="button" value="&lt;" onclick="MoveIntegrations('lstSel', 'lstAll')" /></td>
            <td><asp:Literal ID="litSelectedIntegration" runat="server" Text="Chosen" /><br />
                <asp:Panel ID="Panel1" runat="server"><select id="lstSelIntegrations" multiple="multiple"></select></asp:Panel></td>
        </tr></table>
    </div>
    <script type="text/javascript">
        function IntegrationList(pId) { return pId == 'lstAll' ? document.getElementById('<%= lstAllIntegrations.ClientID %>') : document.getElementById('lstSelIntegrations'); }
        function MoveIntegrations(pFrom, pTo) {
            var lFrom = IntegrationList(pFrom), lTo = IntegrationList(pTo);
            var lMoved = [];
            for (var i = 0; i < lFrom.options.length; i++) if (lFrom.options[i].selected) lMoved.push(lFrom.options[i]);
            for (var j = 0; j < lMoved.length; j++) { lMoved[j].selected = false; lTo.appendChild(lMoved[j]); }
        }
        function KeepIntegrations() {
            var lChosen = IntegrationList('lstSel'), lIds = [];
            for (var i = 0; i < lChosen.options.length; i++) lIds.push(lChosen.options[i].value);
            document.getElementById('<%= hidListIntegrationsSel.ClientID %>').value = lIds.join(';');
        }
        window.addEventListener('load', function () {
            var lAll = IntegrationList('lstAll');
            if (!lAll) return;
            var lIds = ';' + document.getElementById('<%= hidListIntegrationsSel.ClientID %>').value + ';';
            for (var i = 0; i < lAll.options.length; i++) lAll.options[i].selected = lIds.indexOf(';' + lAll.options[i].value + ';') >= 0;
            MoveIntegrations('lstAll', 'lstSel');
        });
    </script>
</asp:Content>
