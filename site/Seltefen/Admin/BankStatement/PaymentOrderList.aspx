<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PaymentOrderList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<%@ Register TagPrefix="uc" TagName="Search" Src="~/Controls/uc_Search.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<script type="text/javascript">
    // A row's details (its "details" link): PaymentOrderList_Async.aspx answers the payment order's
    // fields as JSON; each goes into the span named after it.
    function SpDetail(pSpId) {
        jQuery.getJSON('PaymentOrderList_Async.aspx', { Command: 'spdetail', spid: pSpId }, function (pData) {
            for (var lKey in pData) jQuery('#sp' + lKey).text(pData[lKey]);
            jQuery('#divSpDetail').show();
        });
        return false;
    }
</script>
<asp:HiddenField ID="hidAppend_ODID" runat="server" />
<fieldset id="fdsMainForm" runat="server">
<uc:Search ID="ucProvider" runat="server" />
<uc:Search ID="ucTransmissionFile" runat="server" />
<asp:Literal ID="litOrder" runat="server" Text="Order" />
<asp:TextBox ID="txtOrder" runat="server" />
<asp:Literal ID="litInternalSequence" runat="server" Text="Our number" />
<asp:TextBox ID="txtInternalSequence" runat="server" />
<asp:Literal ID="litScheduledPaymentType" runat="server" Text="Type" />
<asp:DropDownList ID="cboScheduledPaymentType" runat="server">
  <asp:ListItem Value="-1" Text="*" />
  <asp:ListItem Value="0" Text="Recharge order" />
  <asp:ListItem Value="1" Text="Card order" />
  <asp:ListItem Value="2" Text="Card and recharge orders" />
  <asp:ListItem Value="3" Text="Financial credit" />
</asp:DropDownList>
<asp:Literal ID="litOrderOrigin" runat="server" Text="Origin" />
<asp:DropDownList ID="cboOrderOrigin" runat="server" />
<asp:Literal ID="litOrderStatus" runat="server" Text="Order status" />
<asp:DropDownList ID="cboOrderStatus" runat="server"><asp:ListItem Value="-1" Text="*" /></asp:DropDownList>
<asp:Literal ID="litScheduledPaymentStatus" runat="server" Text="Status" />
<asp:DropDownList ID="cboScheduledPaymentStatus" runat="server">
  <asp:ListItem Value="" Text="*" />
  <asp:ListItem Value="A" Text="Active" Selected="True" />
  <asp:ListItem Value="I" Text="Cancelled" />
</asp:DropDownList>
<asp:Literal ID="litFileGenerated" runat="server" Text="File" />
<asp:DropDownList ID="cboFileGenerated" runat="server">
  <asp:ListItem Value="-1" Text="*" />
  <asp:ListItem Value="0" Text="Not in a file" />
  <asp:ListItem Value="1" Text="In a remittance file" />
  <asp:ListItem Value="2" Text="Cancellation to send" />
  <asp:ListItem Value="4" Text="Refused by the bank" />
  <asp:ListItem Value="6" Text="Ready" />
</asp:DropDownList>
<asp:Literal ID="litDueDate" runat="server" Text="Due date" />
<asp:TextBox ID="txtDueDateStart" runat="server" />
<asp:Literal ID="litInterval" runat="server" Text="to" />
<asp:TextBox ID="txtDueDateEnd" runat="server" />
<asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
</fieldset>
<asp:Literal ID="litResult" runat="server" />
<asp:DataGrid ID="grdPaymentOrders" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSortCommand="grdPaymentOrders_OnSortCommand" OnItemCommand="grdPaymentOrders_ItemCommand" OnItemDataBound="grdPaymentOrders_ItemDataBound">
  <Columns>
    <asp:TemplateColumn HeaderText="Provider" SortExpression="PRV_ID">
      <ItemTemplate><asp:LinkButton ID="lnkProvider" runat="server" CommandName="provider" CommandArgument='<%# Eval("PRV_ID") %>' Text='<%# Eval("PRV_ID") %>' /></ItemTemplate>
    </asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="Order" SortExpression="ROM_RECEIPTNBR">
      <ItemTemplate><asp:LinkButton ID="lnkOrder" runat="server" CommandName="order" /></ItemTemplate>
    </asp:TemplateColumn>
    <asp:BoundColumn DataField="SP_NN" HeaderText="Our number" SortExpression="SP_NN" />
    <asp:BoundColumn DataField="SP_DTVCTO" HeaderText="Due date" SortExpression="SP_DTVCTO" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:TemplateColumn HeaderText="Value" SortExpression="SP_VALUE"><ItemTemplate><asp:Literal ID="litDueValue" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="Penalty"><ItemTemplate><asp:Literal ID="litPenalty" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="Interest"><ItemTemplate><asp:Literal ID="litInterest" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="Paid" SortExpression="SP_PAIDVALUE"><ItemTemplate><asp:Literal ID="litPaidValue" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="Status"><ItemTemplate><asp:Literal ID="litStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="File" SortExpression="SP_FILEGENERATED"><ItemTemplate><asp:Literal ID="litFileStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="Origin" SortExpression="ORIGIN"><ItemTemplate><asp:Literal ID="litOrigin" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn>
      <ItemTemplate>
        <asp:LinkButton ID="lnkDetails" runat="server" CommandName="details" CommandArgument='<%# Eval("SP_ID") %>' OnClientClick='<%# "return SpDetail(" + Eval("SP_ID") + ");" %>' Text="Details" />
        <asp:ImageButton ID="btnResendBillet" runat="server" CommandName="resendcollect" />
        <asp:ImageButton ID="btnCancel" runat="server" CommandName="cancelcollect" />
      </ItemTemplate>
    </asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<uc:Paging ID="Wuc_PaginacaoSPFM" runat="server" />
<div id="divSpDetail" style="display:none">
  <asp:Literal ID="litPopTitle" runat="server" Text="Payment order" />
  <fieldset><legend><asp:Literal ID="litBasicData" runat="server" Text="Basic data" /></legend>
    <asp:Literal ID="litBK_ID" runat="server" Text="Bank" /> <span id="spBK_ID"></span>
    <asp:Literal ID="litCED_ID" runat="server" Text="Payee" /> <span id="spCED_ID"></span>
    <asp:Literal ID="litPRV_ID" runat="server" Text="Provider" /> <span id="spPRV_ID"></span>
    <asp:Literal ID="litSP_TYPE" runat="server" Text="Type" /> <span id="spSP_TYPE"></span>
    <asp:Literal ID="litSP_NN" runat="server" Text="Our number" /> <span id="spSP_NN"></span>
    <asp:Literal ID="litSP_ACTION" runat="server" Text="Action" /> <span id="spSP_ACTION"></span>
    <asp:Literal ID="litSPT_ID" runat="server" Text="Slip type" /> <span id="spSPT_ID"></span>
  </fieldset>
  <fieldset><legend><asp:Literal ID="litImportantDates" runat="server" Text="Dates" /></legend>
    <asp:Literal ID="litSP_DTVCTO" runat="server" Text="Due" /> <span id="spSP_DTVCTO"></span>
    <asp:Literal ID="litSP_DTPROCESS" runat="server" Text="Processed" /> <span id="spSP_DTPROCESS"></span>
    <asp:Literal ID="litSP_DTCREDIT" runat="server" Text="Credited" /> <span id="spSP_DTCREDIT"></span>
  </fieldset>
  <fieldset><legend><asp:Literal ID="litChargingValues" runat="server" Text="Charged" /></legend>
    <asp:Literal ID="litSP_VALUE" runat="server" Text="Value" /> <span id="spSP_VALUE"></span>
    <asp:Literal ID="litSP_TAXAADMINISTRATIVA" runat="server" Text="Administrative fee" /> <span id="spSP_TAXAADMINISTRATIVA"></span>
    <asp:Literal ID="litSP_VALORBOLETO" runat="server" Text="Slip fee" /> <span id="spSP_VALORBOLETO"></span>
    <asp:Literal ID="litSP_SERVICEFEE" runat="server" Text="Service fee" /> <span id="spSP_SERVICEFEE"></span>
    <asp:Literal ID="litSP_DISCOUNTAMNT" runat="server" Text="Discount" /> <span id="spSP_DISCOUNTAMNT"></span>
    <asp:Literal ID="litSP_DELIVERYTAX" runat="server" Text="Delivery fee" /> <span id="spSP_DELIVERYTAX"></span>
    <asp:Literal ID="litSP_PENALTYAMNT" runat="server" Text="Penalty" /> <span id="spSP_PENALTYAMNT"></span>
    <asp:Literal ID="litSP_INTERESTAMNT" runat="server" Text="Interest" /> <span id="spSP_INTERESTAMNT"></span>
  </fieldset>
  <fieldset><legend><asp:Literal ID="litPaidValues" runat="server" Text="Paid" /></legend>
    <asp:Literal ID="litSP_PAIDTOTALVALUE" runat="server" Text="Total" /> <span id="spSP_PAIDTOTALVALUE"></span>
    <asp:Literal ID="litSP_PAIDINTERESTVALUE" runat="server" Text="Interest" /> <span id="spSP_PAIDINTERESTVALUE"></span>
    <asp:Literal ID="litSP_PAIDPENALTYVALUE" runat="server" Text="Penalty" /> <span id="spSP_PAIDPENALTYVALUE"></span>
  </fieldset>
  <fieldset><legend><asp:Literal ID="litStatus" runat="server" Text="Status" /></legend>
    <asp:Literal ID="litSP_STATUS" runat="server" Text="Status" /> <span id="spSP_STATUS"></span>
    <asp:Literal ID="litSP_ROMTRANID" runat="server" Text="Order" /> <span id="spOTHER_ID"></span>
    <asp:Literal ID="litOD_ID" runat="server" Text="Web order" /> <span id="spOD_ID"></span>
    <asp:Literal ID="litSP_FILEGENERATED" runat="server" Text="File" /> <span id="spSP_FILEGENERATED"></span>
  </fieldset>
</div>
<asp:Literal ID="litConfirmStatusChange" runat="server" />
<asp:Literal ID="litConfirmStatusResend" runat="server" />
</asp:Content>
