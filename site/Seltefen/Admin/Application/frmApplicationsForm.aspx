<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmApplicationsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidQtyPanelLoad" runat="server" />
<input type="hidden" id="hidLastPanelLoad" runat="server" />
<%-- The chosen items of each pair of lists, ";" between them (the incompatible applications as ISS|APP). --%>
<input type="hidden" id="hidListValCondSel" runat="server" />
<input type="hidden" id="hidListValActionSel" runat="server" />
<input type="hidden" id="hidListValStatesSel" runat="server" />
<input type="hidden" id="hidListIncompatibleAppSel" runat="server" />
<input type="hidden" id="hidListTranspProvidersSel" runat="server" />
<input type="hidden" id="hidListLineExceptionsSel" runat="server" />
<input type="hidden" id="hidIdExtAppSaleRule" runat="server" />
<%-- The section: "1" when the function takes one, and the chosen section. --%>
<input type="hidden" id="hidDdlSectionHab" runat="server" />
<input type="hidden" id="hidVlDdlSectionSel" runat="server" />
<input type="hidden" id="hidVCAllowRechargeId" runat="server" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litDataBasic" runat="server" Text="Basic data" />
<asp:Literal ID="litIssuer" runat="server" Text="Issuer" />
<asp:DropDownList ID="ddlIssuer" runat="server" />
<asp:Literal ID="litApp" runat="server" Text="Application" />
<asp:TextBox ID="txtApp" runat="server" />
<asp:Literal ID="litDescShort" runat="server" Text="Short description" />
<asp:TextBox ID="txtDescShort" runat="server" />
<asp:Literal ID="litDescLong" runat="server" Text="Description" />
<asp:TextBox ID="txtDescLong" runat="server" />
<asp:Literal ID="litPriority" runat="server" Text="Priority" />
<asp:TextBox ID="txtPriority" runat="server" />
<asp:Literal ID="litFunction" runat="server" Text="Function" />
<asp:DropDownList ID="ddlFunction" runat="server" OnSelectedIndexChanged="ddlFunction_SelectedIndexChanged" AutoPostBack="true" />
<asp:Literal ID="litSection" runat="server" Text="Section" />
<asp:DropDownList ID="ddlSection" runat="server" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged" AutoPostBack="true" />
<asp:Literal ID="litSectionFunction" runat="server" Text="Section function" />
<asp:TextBox ID="txtSectionFunction" runat="server" />
<%-- Each section with its function's description. --%>
<select id="ddlSectionDescSecFunc" runat="server" style="display:none"></select>
<asp:Literal ID="litStatisticalUsage" runat="server" Text="Statistical family (use)" />
<asp:DropDownList ID="ddlStatisticalUsage" runat="server" />
<asp:Literal ID="litStatisticalIntegr" runat="server" Text="Statistical family (integration)" />
<asp:DropDownList ID="ddlStatisticalIntegr" runat="server" />
<asp:Literal ID="litSamAppGroup" runat="server" Text="SAM application group" />
<asp:DropDownList ID="ddlSamAppGroup" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" />
<asp:RadioButtonList ID="rblStatus" runat="server" />
</fieldset>
<fieldset>
<asp:Literal ID="litDataSecurity" runat="server" Text="Security" />
<asp:Literal ID="litIssuerPn2" runat="server" Text="Issuer" />
<asp:TextBox ID="txtIssuerPn2" runat="server" Enabled="false" />
<asp:Literal ID="litAppPn2" runat="server" Text="Application" />
<asp:TextBox ID="txtAppPn2" runat="server" Enabled="false" />
<asp:Literal ID="litKeyType" runat="server" Text="Key type" />
<asp:DropDownList ID="ddlKeyType" runat="server" />
<asp:Literal ID="litLevelMaskA" runat="server" Text="Key bit mask A" />
<asp:TextBox ID="txtLevelMaskA" runat="server" />
<asp:Literal ID="litLevelKeyA" runat="server" Text="Key level A" />
<asp:TextBox ID="txtLevelKeyA" runat="server" />
<asp:Literal ID="litLevelMaskB" runat="server" Text="Key bit mask B" />
<asp:TextBox ID="txtLevelMaskB" runat="server" />
<asp:Literal ID="litLevelKeyB" runat="server" Text="Key level B" />
<asp:TextBox ID="txtLevelKeyB" runat="server" />
</fieldset>
<fieldset>
<asp:Literal ID="litBusinessRule" runat="server" Text="Business rules" />
<asp:Literal ID="litIssuerPn3" runat="server" Text="Issuer" />
<asp:TextBox ID="txtIssuerPn3" runat="server" Enabled="false" />
<asp:Literal ID="litAppPn3" runat="server" Text="Application" />
<asp:TextBox ID="txtAppPn3" runat="server" Enabled="false" />
<asp:Literal ID="litPrimaryDisplay" runat="server" Text="Display" />
<asp:DropDownList ID="ddlPrimaryDisplay" runat="server" />
<asp:Literal ID="litSecondDisplay" runat="server" Text="Second display" />
<asp:DropDownList ID="ddlSecondDisplay" runat="server" />
<asp:Literal ID="litUseFareRule" runat="server" Text="Use fare rule" />
<asp:DropDownList ID="ddlUseFareRule" runat="server" />
<asp:Literal ID="litIntegFareRule" runat="server" Text="Integration fare rule" />
<asp:DropDownList ID="ddlIntegFareRule" runat="server" />
<asp:Literal ID="litFareRulePeriod" runat="server" Text="Fare grace period" />
<asp:TextBox ID="txtFareRulePeriod" runat="server" />
<asp:Literal ID="litAutoReloadValue" runat="server" Text="Auto reload value" />
<asp:TextBox ID="txtAutoReloadValue" runat="server" />
<asp:Literal ID="litNegativeValueLimit" runat="server" Text="Negative value limit" />
<asp:TextBox ID="txtNegativeValueLimit" runat="server" />
<asp:Literal ID="litPassbackTime1" runat="server" Text="Passback time 1" />
<asp:TextBox ID="txtPassbackTime1" runat="server" />
<asp:Literal ID="litPassbackTime2" runat="server" Text="Passback time 2" />
<asp:TextBox ID="txtPassbackTime2" runat="server" />
<asp:Literal ID="litIntegrationTime" runat="server" Text="Integration time" />
<asp:TextBox ID="txtIntegrationTime" runat="server" />
<asp:Literal ID="litIntegrationQty" runat="server" Text="Integration quantity" />
<asp:TextBox ID="txtIntegrationQty" runat="server" />
<asp:Literal ID="litMaxValue" runat="server" Text="Maximum value" />
<asp:TextBox ID="txtMaxValue" runat="server" />
<asp:Literal ID="litValQtyDay" runat="server" Text="Validations a day" />
<asp:TextBox ID="txtValQtyDay" runat="server" />
<asp:Literal ID="lblUpDataTable" runat="server" Text="Updateable" />
<asp:DropDownList ID="ddlUpDataTable" runat="server" />
<asp:Literal ID="litExpQtyDays" runat="server" Text="Expiry days" />
<asp:TextBox ID="txtExpQtyDays" runat="server" />
<asp:Literal ID="litExpDataBase" runat="server" Text="Expiry base date" />
<asp:TextBox ID="txtExpDataBase" runat="server" />
<asp:Literal ID="litExpDisplayID" runat="server" Text="Expiry display" />
<asp:TextBox ID="txtExpDisplayID" runat="server" />
<asp:Literal ID="litExpQtyWarning" runat="server" Text="Expiry warning days" />
<asp:TextBox ID="txtExpQtyWarning" runat="server" />
<asp:Literal ID="litExpWarnDisplayID" runat="server" Text="Expiry warning display" />
<asp:TextBox ID="txtExpWarnDisplayID" runat="server" />
<asp:Literal ID="litAvailableValCond" runat="server" Text="Validator conditions" />
<asp:ListBox ID="lstAllValCond" runat="server" SelectionMode="Multiple" />
<input type="button" value="&gt;" onclick="MoveItems('lstAllValCond', 'lstInsValCond')" />
<input type="button" value="&lt;" onclick="MoveItems('lstInsValCond', 'lstAllValCond')" />
<asp:Literal ID="litSelectedValCond" runat="server" Text="Chosen" />
<asp:ListBox ID="lstInsValCond" runat="server" SelectionMode="Multiple" />
</fieldset>
<fieldset>
<asp:Literal ID="litNetworkDataLoad" runat="server" Text="Network" />
<asp:Literal ID="litIssuerPn4" runat="server" Text="Issuer" />
<asp:TextBox ID="txtIssuerPn4" runat="server" Enabled="false" />
<asp:Literal ID="litAppPn4" runat="server" Text="Application" />
<asp:TextBox ID="txtAppPn4" runat="server" Enabled="false" />
<asp:Panel ID="pnlListValAction" runat="server">
<asp:Literal ID="litAvailableValAction" runat="server" Text="Validator actions" />
<asp:ListBox ID="lstAllValAction" runat="server" SelectionMode="Multiple" />
<input type="button" value="&gt;" onclick="MoveItems('lstAllValAction', 'lstInsValAction')" />
<input type="button" value="&lt;" onclick="MoveItems('lstInsValAction', 'lstAllValAction')" />
<asp:Literal ID="litSelectedValAction" runat="server" Text="Chosen" />
<asp:ListBox ID="lstInsValAction" runat="server" SelectionMode="Multiple" />
</asp:Panel>
<asp:Panel ID="pnlListValStates" runat="server">
<asp:Literal ID="litAvailableValStates" runat="server" Text="Validator states" />
<asp:ListBox ID="lstAllValStates" runat="server" SelectionMode="Multiple" />
<input type="button" value="&gt;" onclick="MoveItems('lstAllValStates', 'lstInsValStates')" />
<input type="button" value="&lt;" onclick="MoveItems('lstInsValStates', 'lstAllValStates')" />
<asp:Literal ID="litSelectedValStates" runat="server" Text="Chosen" />
<asp:ListBox ID="lstInsValStates" runat="server" SelectionMode="Multiple" />
</asp:Panel>
<asp:Panel ID="pnlListTranspProviders" runat="server">
<asp:Literal ID="litAvailableTranspProviders" runat="server" Text="Transport providers" />
<asp:ListBox ID="lstAllTranspProviders" runat="server" SelectionMode="Multiple" />
<input type="button" value="&gt;" onclick="MoveItems('lstAllTranspProviders', 'lstInsTranspProviders')" />
<input type="button" value="&lt;" onclick="MoveItems('lstInsTranspProviders', 'lstAllTranspProviders')" />
<asp:Literal ID="litSelectedTranspProviders" runat="server" Text="Chosen" />
<asp:ListBox ID="lstInsTranspProviders" runat="server" SelectionMode="Multiple" />
</asp:Panel>
<asp:Panel ID="pnlListLineExceptions" runat="server">
<asp:Literal ID="litAvailableLineExceptions" runat="server" Text="Line exceptions" />
<asp:ListBox ID="lstAllLineExceptions" runat="server" SelectionMode="Multiple" />
<input type="button" value="&gt;" onclick="MoveItems('lstAllLineExceptions', 'lstInsLineExceptions')" />
<input type="button" value="&lt;" onclick="MoveItems('lstInsLineExceptions', 'lstAllLineExceptions')" />
<asp:Literal ID="litSelectedLineExceptions" runat="server" Text="Chosen" />
<asp:ListBox ID="lstInsLineExceptions" runat="server" SelectionMode="Multiple" />
</asp:Panel>
</fieldset>
<fieldset>
<asp:Literal ID="litDataUsageRecharge" runat="server" Text="Sale and recharge" />
<asp:Literal ID="litIssuerPn5" runat="server" Text="Issuer" />
<asp:TextBox ID="txtIssuerPn5" runat="server" Enabled="false" />
<asp:Literal ID="litAppPn5" runat="server" Text="Application" />
<asp:TextBox ID="txtAppPn5" runat="server" Enabled="false" />
<asp:Literal ID="litValStartDate" runat="server" Text="Valid from" />
<asp:TextBox ID="txtValStartDate" runat="server" />
<asp:Literal ID="litValEndDate" runat="server" Text="Valid to" />
<asp:TextBox ID="txtValEndDate" runat="server" />
<asp:Literal ID="litSalesStartDate" runat="server" Text="Sales from" />
<asp:TextBox ID="txtSalesStartDate" runat="server" />
<asp:Literal ID="litSalesEndDate" runat="server" Text="Sales to" />
<asp:TextBox ID="txtSalesEndDate" runat="server" />
<asp:Literal ID="litStartTypeValidity" runat="server" Text="Validity starts" />
<asp:DropDownList ID="ddlStartTypeValidity" runat="server" />
<asp:Literal ID="litPrice" runat="server" Text="Price" />
<asp:TextBox ID="txtPrice" runat="server" />
<asp:Literal ID="litFuturePrice" runat="server" Text="Future price" />
<asp:TextBox ID="txtFuturePrice" runat="server" />
<asp:Literal ID="litFutureDate" runat="server" Text="Future price from" />
<asp:TextBox ID="txtFutureDate" runat="server" />
<asp:Literal ID="litMinSellQty" runat="server" Text="Minimum sale" />
<asp:TextBox ID="txtMinSellQty" runat="server" />
<asp:Literal ID="litMaxSellQty" runat="server" Text="Maximum sale" />
<asp:TextBox ID="txtMaxSellQty" runat="server" />
<asp:Literal ID="litCreditAllows" runat="server" Text="Allows credit" />
<asp:DropDownList ID="ddlCreditAllows" runat="server" />
<asp:Literal ID="litMinCreditQty" runat="server" Text="Minimum credit" />
<asp:TextBox ID="txtMinCreditQty" runat="server" />
<asp:Literal ID="litMaxCreditQty" runat="server" Text="Maximum credit" />
<asp:TextBox ID="txtMaxCreditQty" runat="server" />
<asp:Literal ID="litDiscount" runat="server" Text="Discount" />
<asp:DropDownList ID="ddlDiscount" runat="server" />
<asp:Literal ID="litAutoReloadQty" runat="server" Text="Auto reload quantity" />
<asp:TextBox ID="txtAutoReloadQty" runat="server" />
<asp:Literal ID="litAutoReloadPeriod" runat="server" Text="Auto reload period" />
<asp:DropDownList ID="ddlAutoReloadPeriod" runat="server" />
<asp:Literal ID="litTimeGroup" runat="server" Text="Time group" />
<asp:DropDownList ID="ddlTimeGroup" runat="server" />
<asp:Literal ID="litTravelQty" runat="server" Text="Travels" />
<asp:TextBox ID="txtTravelQty" runat="server" />
<asp:Literal ID="litTravelPeriod" runat="server" Text="Travel period" />
<asp:DropDownList ID="ddlTravelPeriod" runat="server" />
<asp:Literal ID="litCreditTransfer" runat="server" Text="Credit transfer" />
<asp:DropDownList ID="dllCreditTransfer" runat="server" />
<asp:Literal ID="litCreditExtraction" runat="server" Text="Credit extraction" />
<asp:DropDownList ID="ddlCreditExtraction" runat="server" />
<asp:Literal ID="litValidateMaturity" runat="server" Text="Checks validity" />
<asp:DropDownList ID="ddlValidateMaturity" runat="server" />
<asp:Panel ID="pnlListIncompatibleApp" runat="server">
<asp:Literal ID="litAvaiableIncompatibleApp" runat="server" Text="Incompatible applications" />
<asp:ListBox ID="lstAllIncompatibleApp" runat="server" SelectionMode="Multiple" />
<input type="button" value="&gt;" onclick="MoveItems('lstAllIncompatibleApp', 'lstInsIncompatibleApp')" />
<input type="button" value="&lt;" onclick="MoveItems('lstInsIncompatibleApp', 'lstAllIncompatibleApp')" />
<asp:Literal ID="litSelectedIncompatibleApp" runat="server" Text="Chosen" />
<asp:ListBox ID="lstInsIncompatibleApp" runat="server" SelectionMode="Multiple" />
</asp:Panel>
</fieldset>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<script type="text/javascript">
    // Each pair of lists: the items the hidden field names are moved to the chosen list when the page loads;
    // Save puts the chosen items back into the hidden field (the lists themselves post nothing). The section
    // chosen goes to hidVlDdlSectionSel.
    var gLists = [['lstAllValCond', 'lstInsValCond', 'hidListValCondSel'], ['lstAllValAction', 'lstInsValAction', 'hidListValActionSel'],
        ['lstAllValStates', 'lstInsValStates', 'hidListValStatesSel'], ['lstAllTranspProviders', 'lstInsTranspProviders', 'hidListTranspProvidersSel'],
        ['lstAllLineExceptions', 'lstInsLineExceptions', 'hidListLineExceptionsSel'], ['lstAllIncompatibleApp', 'lstInsIncompatibleApp', 'hidListIncompatibleAppSel']];
    function Field(pId) { return document.getElementById('<%= btnSave.ClientID %>'.replace('btnSave', pId)); }
    function MoveItems(pFrom, pTo) {
        var lFrom = Field(pFrom), lTo = Field(pTo), lMoved = [];
        for (var i = 0; i < lFrom.options.length; i++) if (lFrom.options[i].selected) lMoved.push(lFrom.options[i]);
        for (var j = 0; j < lMoved.length; j++) { lMoved[j].selected = false; lTo.appendChild(lMoved[j]); }
    }
    function KeepLists() {
        for (var i = 0; i < gLists.length; i++) {
            var lChosen = Field(gLists[i][1]), lIds = [];
            for (var j = 0; j < lChosen.options.length; j++) { lChosen.options[j].selected = false; lIds.push(lChosen.options[j].value); }
            Field(gLists[i][2]).value = lIds.join(';');
        }
        Field('hidVlDdlSectionSel').value = Field('ddlSection').disabled ? '' : Field('ddlSection').value;
    }
    Field('btnSave').form.addEventListener('submit', KeepLists);
    window.addEventListener('load', function () {
        for (var i = 0; i < gLists.length; i++) {
            var lAll = Field(gLists[i][0]), lIds = ';' + Field(gLists[i][2]).value + ';';
            for (var j = 0; j < lAll.options.length; j++) lAll.options[j].selected = lIds.indexOf(';' + lAll.options[j].value + ';') >= 0;
            MoveItems(gLists[i][0], gLists[i][1]);
        }
        if (Field('hidDdlSectionHab').value == '1') Field('ddlSection').value = Field('hidVlDdlSectionSel').value;
    });
</script>
</asp:Content>
