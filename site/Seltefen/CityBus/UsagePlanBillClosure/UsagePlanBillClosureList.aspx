<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsagePlanBillClosureList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litIdUser" runat="server" Text="User" /> <asp:TextBox ID="txtIdUser" runat="server" />
<asp:Literal ID="litPayLimitDate" runat="server" Text="Pay limit" /> <asp:TextBox ID="txtPayLimitDateStart" runat="server" />
<asp:Literal ID="litUntil" runat="server" Text="until" /> <asp:TextBox ID="txtPayLimitDateEnd" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
</fieldset>
<asp:GridView ID="grdUsagePlanBillClosure" runat="server" AutoGenerateColumns="false" OnRowCommand="grdUsagePlanBillClosure_RowCommand" OnRowDataBound="grdUsagePlanBillClosure_RowDataBound">
  <Columns>
    <asp:BoundField DataField="UPBC_ID" HeaderText="Bill" />
    <asp:BoundField DataField="UPBC_GENERATIONDATE" HeaderText="Closure" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="UPBC_PAYLIMITDATE" HeaderText="Pay limit" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="UPBC_SUMMARYVALUE" HeaderText="Value" />
    <asp:BoundField DataField="UPBC_STATUS" HeaderText="Status" />
    <asp:BoundField DataField="SP_DTPAYMENT" HeaderText="Paid on" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:TemplateField><ItemTemplate>
      <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("UPBC_ID") %>' />
      <asp:ImageButton ID="imgPrintBillet" runat="server" CommandName="PrinterBillClosure" CommandArgument='<%# Container.DataItemIndex %>' AlternateText="Print" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
