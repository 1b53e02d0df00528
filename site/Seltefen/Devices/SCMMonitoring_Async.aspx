<%@ Page Language="C#" AutoEventWireup="true" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SCMMonitoring_Async" %>
<%-- Answers SCMMonitoring.aspx's requests (?CRS_ID=&TABINDEX=) with JSON whose Content is frmMain rendered --%>
<html><body><form id="frmMain" runat="server">
<div id="divContent" runat="server">
<h4 id="lblTitle" runat="server"></h4>
<asp:Literal ID="litCreditSeriesGeneralData" runat="server" Text="Credit series" />
<asp:Literal ID="litLastUpdate" runat="server" Text="Last update" /> <span id="lblLastUpdateValue" runat="server"></span>
<asp:Literal ID="litActualSerie" runat="server" Text="Series" /> <span id="lblActualSerieValue" runat="server"></span>
<asp:Literal ID="litAvaiableBalance" runat="server" Text="Available balance" /> <span id="lblAvaiableBalanceValue" runat="server"></span>
<asp:Literal ID="litLastRequest" runat="server" Text="Last request" /> <span id="lblLastRequestValue" runat="server"></span>
<div>
<asp:Literal ID="litBalanceFlow" runat="server" Text="Balance flow" /> <img id="imgHelpSubtitleBalanceFlow" runat="server" alt="?" />
<span id="lblTotalCredit" runat="server"></span>
<div id="divBalanceFlowMain" runat="server"><div id="divBalanceFlow" runat="server"></div><div id="divBalanceFlowValue" runat="server"></div></div>
</div>
<div>
<asp:Literal ID="litSerieStock" runat="server" Text="Series stock" /> <span id="lblTotalEmitted" runat="server"></span>
<div><div id="divSerieStockM0" runat="server"></div><div id="divSerieStockM1" runat="server"></div><div id="divSerieStockM2" runat="server"></div><div id="divSerieStockConsumed" runat="server"></div></div>
<span id="lblSerieStockM0Value" runat="server"></span> <span id="lblSerieStockM1Value" runat="server"></span>
<span id="lblSerieStockM2Value" runat="server"></span> <span id="lblSerieStockConsumedValue" runat="server"></span>
</div>
<div>
<asp:Literal ID="litChipsStock" runat="server" Text="Chips stock" />
<div><asp:Literal ID="litChipM0" runat="server" Text="M0" /> <img id="imgHelpSubtitleM0Balance" runat="server" alt="?" /> <span id="lblChipM0TotalCredit" runat="server"></span>
<div id="divChipM0" runat="server"></div><div id="divChipM0Balance" runat="server"></div></div>
<div><asp:Literal ID="litChipM1" runat="server" Text="M1" /> <img id="imgHelpSubtitleM1Balance" runat="server" alt="?" /> <span id="lblChipM1TotalCredit" runat="server"></span>
<div id="divChipM1" runat="server"></div><div id="divChipM1Balance" runat="server"></div></div>
<div><asp:Literal ID="litChipM2" runat="server" Text="M2" /> <img id="imgHelpSubtitleM2Balance" runat="server" alt="?" /> <span id="lblChipM2TotalCredit" runat="server"></span>
<div id="divChipM2" runat="server"></div><div id="divChipM2Balance" runat="server"></div></div>
</div>
<%-- RowDataBound fills the SAM id (cell 0), its CTC (cell 1) and its balance (cell 2) --%>
<asp:GridView ID="grdSamAccount" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdSamAccount_RowDataBound">
  <Columns>
    <asp:BoundField DataField="SAM_SNR" HeaderText="SAM" />
    <asp:BoundField DataField="SAMACC_PHYSICALCTC" HeaderText="CTC" />
    <asp:BoundField DataField="SAMACC_PHYSICALBALANCE" HeaderText="Balance" />
  </Columns>
</asp:GridView>
<asp:Literal ID="litSubtitleCTC" runat="server" Text="CTC" /> <span id="lblCTCWarningValue" runat="server"></span> <span id="lblCTCCriticalValue" runat="server"></span>
</div>
</form></body></html>
