<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.FingerAccuracyDetails" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdnIsUpdate" runat="server" />
    <asp:HiddenField ID="hdnUserTypesSelected" runat="server" />
    <asp:HiddenField ID="hdnConditionsSeleted" runat="server" />
    <asp:HiddenField ID="hdnFingerPrintMT" runat="server" />
    <asp:Literal ID="litRegisterAccuracy" runat="server" Text="Register accuracy" />
    <asp:TextBox ID="txtRegisterAccuracy" runat="server" />
    <asp:Literal ID="litRequestAccuracy" runat="server" Text="Request accuracy" />
    <asp:TextBox ID="txtRequestAccuracy" runat="server" />
    <%-- The user types and conditions are moved between the available and the linked list by the
         script below; Save puts the linked ids, "," between them, into the hidden fields. --%>
    <asp:Literal ID="litUserType" runat="server" Text="User types" />
    <asp:ListBox ID="lstUserTypes" runat="server" SelectionMode="Multiple"></asp:ListBox>
    <input type="button" value="&gt;" onclick="Move('lstUserTypes', 'lstUserTypesXFingerAccuracy');" />
    <input type="button" value="&lt;" onclick="Move('lstUserTypesXFingerAccuracy', 'lstUserTypes');" />
    <asp:ListBox ID="lstUserTypesXFingerAccuracy" runat="server" SelectionMode="Multiple"></asp:ListBox>
    <asp:Literal ID="litCondition" runat="server" Text="Conditions" />
    <asp:ListBox ID="lstConditions" runat="server" SelectionMode="Multiple"></asp:ListBox>
    <input type="button" value="&gt;" onclick="Move('lstConditions', 'lstConditionsXFingerAccuracy');" />
    <input type="button" value="&lt;" onclick="Move('lstConditionsXFingerAccuracy', 'lstConditions');" />
    <asp:ListBox ID="lstConditionsXFingerAccuracy" runat="server" SelectionMode="Multiple"></asp:ListBox>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" OnClientClick="KeepLinked();" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <div id="Fieldset1" runat="server"></div>
    <script type="text/javascript">
        function Field(pId) { return document.getElementById('<%= hdnIsUpdate.ClientID %>'.replace('hdnIsUpdate', pId)); }
        function Move(pFrom, pTo) {
            var lFrom = Field(pFrom), lTo = Field(pTo), lMoved = [];
            for (var i = 0; i < lFrom.options.length; i++) if (lFrom.options[i].selected) lMoved.push(lFrom.options[i]);
            for (var j = 0; j < lMoved.length; j++) { lMoved[j].selected = false; lTo.appendChild(lMoved[j]); }
        }
        function Ids(pList) {
            var lList = Field(pList), lIds = [];
            for (var i = 0; i < lList.options.length; i++) lIds.push(lList.options[i].value);
            return lIds.join(',');
        }
        function KeepLinked() {
            Field('hdnUserTypesSelected').value = Ids('lstUserTypesXFingerAccuracy');
            Field('hdnConditionsSeleted').value = Ids('lstConditionsXFingerAccuracy');
            var lLists = ['lstUserTypes', 'lstUserTypesXFingerAccuracy', 'lstConditions', 'lstConditionsXFingerAccuracy'];
            for (var i = 0; i < lLists.length; i++) Field(lLists[i]).selectedIndex = -1;
        }
    </script>
</asp:Content>
