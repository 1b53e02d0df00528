<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PaymentOrderList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<%@ Register TagPrefix="uc" TagName="Search" Src="~/Controls/uc_Search.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidAppend_ODID" runat="server" />
<uc:Search ID="ucProvider" runat="server" />
<uc:Search ID="ucTransmissionFile" runat="server" />
<asp:Literal ID="litOrder" runat="server" />
<asp:TextBox ID="txtOrder" runat="server" />
<asp:Literal ID="litInternalSequence" runat="server" />
<asp:TextBox ID="txtInternalSequence" runat="server" />
<asp:Literal ID="litScheduledPaymentType" runat="server" />
<asp:DropDownList ID="cboScheduledPaymentType" runat="server"><asp:ListItem Value="-1" Text="*" /></asp:DropDownList>
<asp:Literal ID="litOrderOrigin" runat="server" />
<asp:DropDownList ID="cboOrderOrigin" runat="server" />
<asp:Literal ID="litOrderStatus" runat="server" />
<asp:DropDownList ID="cboOrderStatus" runat="server"><asp:ListItem Value="-1" Text="*" /></asp:DropDownList>
<asp:Literal ID="litScheduledPaymentStatus" runat="server" />
<asp:DropDownList ID="cboScheduledPaymentStatus" runat="server"><asp:ListItem Value="" Text="*" /></asp:DropDownList>
<asp:Literal ID="litFileGenerated" runat="server" />
<asp:DropDownList ID="cboFileGenerated" runat="server"><asp:ListItem Value="-1" Text="*" /></asp:DropDownList>
<asp:Literal ID="litDueDate" runat="server" />
<asp:TextBox ID="txtDueDateStart" runat="server" />
<asp:Literal ID="litInterval" runat="server" />
<asp:TextBox ID="txtDueDateEnd" runat="server" />
<asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
<asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
<asp:Literal ID="litResult" runat="server" />
<asp:Literal ID="litBasicData" runat="server" />
<asp:Literal ID="litBK_ID" runat="server" />
<asp:Literal ID="litCED_ID" runat="server" />
<asp:Literal ID="litPRV_ID" runat="server" />
<asp:Literal ID="litSP_TYPE" runat="server" />
<asp:Literal ID="litSP_NN" runat="server" />
<asp:Literal ID="litSP_ACTION" runat="server" />
<asp:Literal ID="litSPT_ID" runat="server" />
<asp:Literal ID="litImportantDates" runat="server" />
<asp:Literal ID="litSP_DTVCTO" runat="server" />
<asp:Literal ID="litSP_DTPROCESS" runat="server" />
<asp:Literal ID="litSP_DTCREDIT" runat="server" />
<asp:Literal ID="litChargingValues" runat="server" />
<asp:Literal ID="litSP_VALUE" runat="server" />
<asp:Literal ID="litSP_TAXAADMINISTRATIVA" runat="server" />
<asp:Literal ID="litSP_VALORBOLETO" runat="server" />
<asp:Literal ID="litSP_SERVICEFEE" runat="server" />
<asp:Literal ID="litSP_DISCOUNTAMNT" runat="server" />
<asp:Literal ID="litSP_DELIVERYTAX" runat="server" />
<asp:Literal ID="litSP_PENALTYAMNT" runat="server" />
<asp:Literal ID="litSP_INTERESTAMNT" runat="server" />
<asp:Literal ID="litPaidValues" runat="server" />
<asp:Literal ID="litSP_PAIDTOTALVALUE" runat="server" />
<asp:Literal ID="litSP_PAIDINTERESTVALUE" runat="server" />
<asp:Literal ID="litSP_PAIDPENALTYVALUE" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:Literal ID="litSP_STATUS" runat="server" />
<asp:Literal ID="litSP_ROMTRANID" runat="server" />
<asp:Literal ID="litOD_ID" runat="server" />
<asp:Literal ID="litSP_FILEGENERATED" runat="server" />
<asp:Literal ID="litPopTitle" runat="server" />
<asp:DataGrid ID="grdPaymentOrders" runat="server" AutoGenerateColumns="true" OnSortCommand="grdPaymentOrders_OnSortCommand" OnItemCommand="grdPaymentOrders_ItemCommand" OnItemDataBound="grdPaymentOrders_ItemDataBound"><Columns><asp:TemplateColumn><ItemTemplate><asp:ImageButton ID="btnCancel" runat="server" /> <asp:ImageButton ID="btnResendBillet" runat="server" /> <asp:Literal ID="litDueValue" runat="server" /> <asp:Literal ID="litFileStatus" runat="server" /> <asp:Literal ID="litInterest" runat="server" /> <asp:Literal ID="litOrigin" runat="server" /> <asp:Literal ID="litPaidValue" runat="server" /> <asp:Literal ID="litPenalty" runat="server" /> <asp:Literal ID="litStatus" runat="server" /> <asp:LinkButton ID="lnkOrder" runat="server" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<uc:Paging ID="Wuc_PaginacaoSPFM" runat="server" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
<asp:Literal ID="litConfirmStatusChange" runat="server" />
<asp:Literal ID="litConfirmStatusResend" runat="server" />
</asp:Content>
