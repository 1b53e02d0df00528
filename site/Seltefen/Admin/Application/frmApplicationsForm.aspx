<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmApplicationsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidQtyPanelLoad" runat="server" />
<input type="hidden" id="hidLastPanelLoad" runat="server" />
<input type="hidden" id="hidListValCondSel" runat="server" />
<input type="hidden" id="hidListValActionSel" runat="server" />
<input type="hidden" id="hidListValStatesSel" runat="server" />
<input type="hidden" id="hidListIncompatibleAppSel" runat="server" />
<input type="hidden" id="hidListTranspProvidersSel" runat="server" />
<input type="hidden" id="hidListLineExceptionsSel" runat="server" />
<input type="hidden" id="hidIdExtAppSaleRule" runat="server" />
<input type="hidden" id="hidDdlSectionHab" runat="server" />
<input type="hidden" id="hidVlDdlSectionSel" runat="server" />
<input type="hidden" id="hidVCAllowRechargeId" runat="server" />
<asp:Literal ID="litDataBasic" runat="server" />
<asp:Literal ID="litDataSecurity" runat="server" />
<asp:Literal ID="litBusinessRule" runat="server" />
<asp:Literal ID="litDataUsageRecharge" runat="server" />
<asp:Literal ID="litNetworkDataLoad" runat="server" />
<asp:Literal ID="litIssuer" runat="server" />
<asp:DropDownList ID="ddlIssuer" runat="server" />
<asp:Literal ID="litApp" runat="server" />
<asp:TextBox ID="txtApp" runat="server" />
<asp:Literal ID="litDescShort" runat="server" />
<asp:TextBox ID="txtDescShort" runat="server" />
<asp:Literal ID="litDescLong" runat="server" />
<asp:TextBox ID="txtDescLong" runat="server" />
<asp:Literal ID="litPriority" runat="server" />
<asp:TextBox ID="txtPriority" runat="server" />
<asp:Literal ID="litFunction" runat="server" />
<asp:DropDownList ID="ddlFunction" runat="server" OnSelectedIndexChanged="ddlFunction_SelectedIndexChanged" AutoPostBack="true" />
<asp:Literal ID="litSection" runat="server" />
<asp:DropDownList ID="ddlSection" runat="server" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged" AutoPostBack="true" />
<asp:Literal ID="litSectionFunction" runat="server" />
<asp:TextBox ID="txtSectionFunction" runat="server" />
<asp:Literal ID="litStatisticalUsage" runat="server" />
<asp:DropDownList ID="ddlStatisticalUsage" runat="server" />
<asp:Literal ID="litStatisticalIntegr" runat="server" />
<asp:DropDownList ID="ddlStatisticalIntegr" runat="server" />
<asp:Literal ID="litSamAppGroup" runat="server" />
<asp:DropDownList ID="ddlSamAppGroup" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:RadioButtonList ID="rblStatus" runat="server" />
<asp:Literal ID="litIssuerPn2" runat="server" />
<asp:TextBox ID="txtIssuerPn2" runat="server" />
<asp:Literal ID="litAppPn2" runat="server" />
<asp:TextBox ID="txtAppPn2" runat="server" />
<asp:Literal ID="litKeyType" runat="server" />
<asp:DropDownList ID="ddlKeyType" runat="server" />
<asp:Literal ID="litLevelMaskA" runat="server" />
<asp:TextBox ID="txtLevelMaskA" runat="server" />
<asp:Literal ID="litLevelKeyA" runat="server" />
<asp:TextBox ID="txtLevelKeyA" runat="server" />
<asp:Literal ID="litLevelMaskB" runat="server" />
<asp:TextBox ID="txtLevelMaskB" runat="server" />
<asp:Literal ID="litLevelKeyB" runat="server" />
<asp:TextBox ID="txtLevelKeyB" runat="server" />
<asp:Literal ID="litIssuerPn3" runat="server" />
<asp:TextBox ID="txtIssuerPn3" runat="server" />
<asp:Literal ID="litAppPn3" runat="server" />
<asp:TextBox ID="txtAppPn3" runat="server" />
<asp:Literal ID="litPrimaryDisplay" runat="server" />
<asp:DropDownList ID="ddlPrimaryDisplay" runat="server" />
<asp:Literal ID="litUseFareRule" runat="server" />
<asp:DropDownList ID="ddlUseFareRule" runat="server" />
<asp:Literal ID="litAutoReloadValue" runat="server" />
<asp:TextBox ID="txtAutoReloadValue" runat="server" />
<asp:Literal ID="litExpQtyDays" runat="server" />
<asp:TextBox ID="txtExpQtyDays" runat="server" />
<asp:Literal ID="litSecondDisplay" runat="server" />
<asp:DropDownList ID="ddlSecondDisplay" runat="server" />
<asp:Literal ID="litIntegFareRule" runat="server" />
<asp:DropDownList ID="ddlIntegFareRule" runat="server" />
<asp:Literal ID="litNegativeValueLimit" runat="server" />
<asp:TextBox ID="txtNegativeValueLimit" runat="server" />
<asp:Literal ID="litExpDataBase" runat="server" />
<asp:TextBox ID="txtExpDataBase" runat="server" />
<asp:Literal ID="litPassbackTime1" runat="server" />
<asp:TextBox ID="txtPassbackTime1" runat="server" />
<asp:Literal ID="litFareRulePeriod" runat="server" />
<asp:TextBox ID="txtFareRulePeriod" runat="server" />
<asp:Literal ID="litExpDisplayID" runat="server" />
<asp:TextBox ID="txtExpDisplayID" runat="server" />
<asp:Literal ID="litExpQtyWarning" runat="server" />
<asp:TextBox ID="txtExpQtyWarning" runat="server" />
<asp:Literal ID="lblUpDataTable" runat="server" />
<asp:DropDownList ID="ddlUpDataTable" runat="server" />
<asp:Literal ID="litPassbackTime2" runat="server" />
<asp:TextBox ID="txtPassbackTime2" runat="server" />
<asp:Literal ID="litExpWarnDisplayID" runat="server" />
<asp:TextBox ID="txtExpWarnDisplayID" runat="server" />
<asp:Literal ID="litIntegrationTime" runat="server" />
<asp:TextBox ID="txtIntegrationTime" runat="server" />
<asp:Literal ID="litIntegrationQty" runat="server" />
<asp:TextBox ID="txtIntegrationQty" runat="server" />
<asp:Literal ID="litMaxValue" runat="server" />
<asp:TextBox ID="txtMaxValue" runat="server" />
<asp:Literal ID="litValQtyDay" runat="server" />
<asp:TextBox ID="txtValQtyDay" runat="server" />
<asp:Literal ID="litAvailableValCond" runat="server" />
<asp:ListBox ID="lstAllValCond" runat="server" />
<asp:Literal ID="litSelectedValCond" runat="server" />
<asp:ListBox ID="lstInsValCond" runat="server" />
<asp:Literal ID="litIssuerPn4" runat="server" />
<asp:TextBox ID="txtIssuerPn4" runat="server" />
<asp:Literal ID="litAppPn4" runat="server" />
<asp:TextBox ID="txtAppPn4" runat="server" />
<asp:Literal ID="litAvailableValAction" runat="server" />
<asp:ListBox ID="lstAllValAction" runat="server" />
<asp:Literal ID="litSelectedValAction" runat="server" />
<asp:ListBox ID="lstInsValAction" runat="server" />
<asp:Panel ID="pnlListValAction" runat="server" />
<asp:Literal ID="litAvailableValStates" runat="server" />
<asp:ListBox ID="lstAllValStates" runat="server" />
<asp:Literal ID="litSelectedValStates" runat="server" />
<asp:ListBox ID="lstInsValStates" runat="server" />
<asp:Panel ID="pnlListValStates" runat="server" />
<asp:Literal ID="litAvailableTranspProviders" runat="server" />
<asp:ListBox ID="lstAllTranspProviders" runat="server" />
<asp:Literal ID="litSelectedTranspProviders" runat="server" />
<asp:ListBox ID="lstInsTranspProviders" runat="server" />
<asp:Panel ID="pnlListTranspProviders" runat="server" />
<asp:Literal ID="litAvailableLineExceptions" runat="server" />
<asp:ListBox ID="lstAllLineExceptions" runat="server" />
<asp:Literal ID="litSelectedLineExceptions" runat="server" />
<asp:ListBox ID="lstInsLineExceptions" runat="server" />
<asp:Panel ID="pnlListLineExceptions" runat="server" />
<asp:Literal ID="litIssuerPn5" runat="server" />
<asp:TextBox ID="txtIssuerPn5" runat="server" />
<asp:Literal ID="litAppPn5" runat="server" />
<asp:TextBox ID="txtAppPn5" runat="server" />
<asp:Literal ID="litAutoReloadQty" runat="server" />
<asp:TextBox ID="txtAutoReloadQty" runat="server" />
<asp:Literal ID="litValStartDate" runat="server" />
<asp:TextBox ID="txtValStartDate" runat="server" />
<asp:Literal ID="litPrice" runat="server" />
<asp:TextBox ID="txtPrice" runat="server" />
<asp:Literal ID="litAutoReloadPeriod" runat="server" />
<asp:DropDownList ID="ddlAutoReloadPeriod" runat="server" />
<asp:Literal ID="litValEndDate" runat="server" />
<asp:TextBox ID="txtValEndDate" runat="server" />
<asp:Literal ID="litFuturePrice" runat="server" />
<asp:TextBox ID="txtFuturePrice" runat="server" />
<asp:Literal ID="litTimeGroup" runat="server" />
<asp:DropDownList ID="ddlTimeGroup" runat="server" />
<asp:Literal ID="litSalesStartDate" runat="server" />
<asp:TextBox ID="txtSalesStartDate" runat="server" />
<asp:Literal ID="litFutureDate" runat="server" />
<asp:TextBox ID="txtFutureDate" runat="server" />
<asp:Literal ID="litTravelQty" runat="server" />
<asp:TextBox ID="txtTravelQty" runat="server" />
<asp:Literal ID="litSalesEndDate" runat="server" />
<asp:TextBox ID="txtSalesEndDate" runat="server" />
<asp:Literal ID="litCreditAllows" runat="server" />
<asp:DropDownList ID="ddlCreditAllows" runat="server" />
<asp:Literal ID="litTravelPeriod" runat="server" />
<asp:DropDownList ID="ddlTravelPeriod" runat="server" />
<asp:Literal ID="litMinSellQty" runat="server" />
<asp:TextBox ID="txtMinSellQty" runat="server" />
<asp:Literal ID="litMinCreditQty" runat="server" />
<asp:TextBox ID="txtMinCreditQty" runat="server" />
<asp:Literal ID="litCreditTransfer" runat="server" />
<asp:DropDownList ID="dllCreditTransfer" runat="server" />
<asp:Literal ID="litMaxSellQty" runat="server" />
<asp:TextBox ID="txtMaxSellQty" runat="server" />
<asp:Literal ID="litMaxCreditQty" runat="server" />
<asp:TextBox ID="txtMaxCreditQty" runat="server" />
<asp:Literal ID="litCreditExtraction" runat="server" />
<asp:DropDownList ID="ddlCreditExtraction" runat="server" />
<asp:Literal ID="litStartTypeValidity" runat="server" />
<asp:DropDownList ID="ddlStartTypeValidity" runat="server" />
<asp:Literal ID="litDiscount" runat="server" />
<asp:DropDownList ID="ddlDiscount" runat="server" />
<asp:Literal ID="litValidateMaturity" runat="server" />
<asp:DropDownList ID="ddlValidateMaturity" runat="server" />
<asp:Literal ID="litAvaiableIncompatibleApp" runat="server" />
<asp:ListBox ID="lstAllIncompatibleApp" runat="server" />
<asp:Literal ID="litSelectedIncompatibleApp" runat="server" />
<asp:ListBox ID="lstInsIncompatibleApp" runat="server" />
<asp:Panel ID="pnlListIncompatibleApp" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
