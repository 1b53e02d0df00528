<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsageBillList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litProvider" runat="server" Text="Provider" /> <asp:TextBox ID="txtProvider" runat="server" />
<asp:ImageButton ID="imgProviderSearch" runat="server" AlternateText="Search" />
<asp:HiddenField ID="hidProviderId" runat="server" />
<asp:Literal ID="litPayLimitDate" runat="server" Text="Pay limit" /> <asp:TextBox ID="txtPayLimitDateIni" runat="server" />
<asp:Literal ID="litPayLimitDateAte" runat="server" Text="until" /> <asp:TextBox ID="txtPayLimitDateEnd" runat="server" />
<asp:Literal ID="litDataFechamento" runat="server" Text="Closure" /> <asp:TextBox ID="txtClosureDateIni" runat="server" />
<asp:Literal ID="litDataFechamentoAte" runat="server" Text="until" /> <asp:TextBox ID="txtClosureDateEnd" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
</fieldset>
<%-- RowDataBound reads the dates from cells 2, 3 and 5, the values from 4 and 6 and writes the status into 7 --%>
<asp:GridView ID="grdUsagePlanBillClosure" runat="server" AutoGenerateColumns="false" OnRowCommand="grdUsagePlanBillClosure_RowCommand" OnRowDataBound="grdUsagePlanBillClosure_RowDataBound">
  <Columns>
    <asp:BoundField DataField="UPBC_ID" HeaderText="Bill" />
    <asp:BoundField DataField="PRV_ID" HeaderText="Provider" />
    <asp:BoundField DataField="UPBC_GENERATIONDATE" HeaderText="Closure" />
    <asp:BoundField DataField="UPBC_PAYLIMITDATE" HeaderText="Pay limit" />
    <asp:BoundField DataField="UPBC_SUMMARYVALUE" HeaderText="Value" />
    <asp:BoundField DataField="SP_DTPAYMENT" HeaderText="Paid on" />
    <asp:BoundField DataField="SP_VALUE" HeaderText="Paid" />
    <asp:BoundField DataField="UPBC_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("UPBC_ID") %>' />
      <asp:ImageButton ID="imbBillSummary" runat="server" AlternateText="Summary" />
      <asp:ImageButton ID="imbBillDetail" runat="server" AlternateText="Detail" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
