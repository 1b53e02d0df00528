<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SCMMonitoring_Async" %>
<html><body><form id="form1" runat="server">
<span id="lblTitle" runat="server"></span>
<asp:Literal ID="litLastUpdate" runat="server" />
<span id="lblLastUpdateValue" runat="server"></span>
<asp:Literal ID="litActualSerie" runat="server" />
<span id="lblActualSerieValue" runat="server"></span>
<asp:Literal ID="litAvaiableBalance" runat="server" />
<span id="lblAvaiableBalanceValue" runat="server"></span>
<asp:Literal ID="litLastRequest" runat="server" />
<span id="lblLastRequestValue" runat="server"></span>
<asp:GridView ID="grdSamAccount" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdSamAccount_RowDataBound" />
<asp:Literal ID="litSubtitleCTC" runat="server" />
<span id="lblCTCWarningValue" runat="server"></span>
<span id="lblCTCCriticalValue" runat="server"></span>
<asp:Literal ID="litBalanceFlow" runat="server" />
<img id="imgHelpSubtitleBalanceFlow" runat="server" alt="" />
<span id="lblTotalCredit" runat="server"></span>
<div id="divBalanceFlow" runat="server"></div>
<div id="divBalanceFlowMain" runat="server"></div>
<div id="divBalanceFlowValue" runat="server"></div>
<asp:Literal ID="litCreditSeriesGeneralData" runat="server" />
<asp:Literal ID="litSerieStock" runat="server" />
<span id="lblTotalEmitted" runat="server"></span>
<div id="divSerieStockConsumed" runat="server"></div>
<div id="divSerieStockM2" runat="server"></div>
<div id="divSerieStockM1" runat="server"></div>
<div id="divSerieStockM0" runat="server"></div>
<span id="lblSerieStockConsumedValue" runat="server"></span>
<span id="lblSerieStockM2Value" runat="server"></span>
<span id="lblSerieStockM1Value" runat="server"></span>
<span id="lblSerieStockM0Value" runat="server"></span>
<asp:Literal ID="litChipsStock" runat="server" />
<asp:Literal ID="litChipM0" runat="server" />
<img id="imgHelpSubtitleM0Balance" runat="server" alt="" />
<span id="lblChipM0TotalCredit" runat="server"></span>
<div id="divChipM0" runat="server"></div>
<div id="divChipM0Balance" runat="server"></div>
<asp:Literal ID="litChipM1" runat="server" />
<img id="imgHelpSubtitleM1Balance" runat="server" alt="" />
<span id="lblChipM1TotalCredit" runat="server"></span>
<div id="divChipM1" runat="server"></div>
<div id="divChipM1Balance" runat="server"></div>
<asp:Literal ID="litChipM2" runat="server" />
<img id="imgHelpSubtitleM2Balance" runat="server" alt="" />
<span id="lblChipM2TotalCredit" runat="server"></span>
<div id="divChipM2" runat="server"></div>
<div id="divChipM2Balance" runat="server"></div>
<div id="divContent" runat="server"></div>
</form></body></html>
