<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmEodProfileForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidLoadTableApp" runat="server" />
<input type="hidden" id="hidProfileId" runat="server" />
<input type="hidden" id="hidIdApps" runat="server" />
<input type="hidden" id="hidIdAppXValid" runat="server" />
<input type="hidden" id="hidHtmlTable" runat="server" />
<input type="hidden" id="hidHtmlTableList" runat="server" />
<input type="hidden" id="hidIdsLstIns" runat="server" />
<asp:Literal ID="litCode" runat="server" />
<asp:TextBox ID="txtCode" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litHeadApplication" runat="server" />
<asp:Literal ID="litHeadConditionValidator" runat="server" />
<asp:Literal ID="litHeadActionValidator" runat="server" />
<asp:Literal ID="litHeadGeneralUsageRule_Fare" runat="server" />
<asp:Literal ID="litHeadGeneralUsageRule_Integration" runat="server" />
<tr id="trHeadApplication" runat="server"></tr>
<table id="tblAplicacao" runat="server"></table>
<asp:Literal ID="litGeneralParameters" runat="server" />
<asp:Literal ID="litTimout" runat="server" />
<asp:TextBox ID="txtTimeout" runat="server" />
<asp:Literal ID="litSecond" runat="server" />
<asp:Literal ID="litCompany" runat="server" />
<asp:Literal ID="litAvailable" runat="server" />
<asp:Literal ID="litSelected" runat="server" />
<asp:ListBox ID="lstAll" runat="server" />
<asp:ListBox ID="lstIns" runat="server" />
<asp:Panel ID="pnlList" runat="server" />
<table id="TablesList" runat="server"></table>
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
