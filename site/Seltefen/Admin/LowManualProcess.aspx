<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LowManualProcess" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litName" runat="server" Text="Name" /> <asp:TextBox ID="txtName" runat="server" ReadOnly="true" />
<asp:Literal ID="litCardNumber" runat="server" Text="Card" /> <asp:TextBox ID="txtCardNumber" runat="server" ReadOnly="true" />
<asp:LinkButton ID="lnkExtract" runat="server" Text="Extract" />
</fieldset>
<asp:Literal ID="litRequest" runat="server" Text="Requests" />
<asp:GridView ID="dgdRequest" runat="server" AutoGenerateColumns="false" DataKeyNames="ROM_TRANID,PRV_ID,ROM_SEQNBR,ROD_SEQNBR,ISS_ID,CD_ID,CRD_SNR,USR_ID,CI_ID,APP_ISS_ID,APP_ID,CIAPP_SEQNBR,CAC_SEQNBR" OnRowDataBound="dgdRequest_OnRowDataBound" OnRowCommand="dgdRequest_OnRowCommand">
  <Columns>
    <asp:BoundField DataField="ROM_RECEIPTNBR" HeaderText="Receipt" />
    <asp:BoundField DataField="ROM_TRANID" HeaderText="Order" />
    <asp:BoundField DataField="PRV_ID" HeaderText="Provider" />
    <asp:BoundField DataField="ROM_MEMODATE" HeaderText="Released on" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="CAC_RSN" HeaderText="Card sequence" />
    <asp:BoundField DataField="ROD_AMOUNT" HeaderText="Value" />
    <asp:BoundField DataField="CAC_STATUS" HeaderText="Account" />
    <asp:BoundField DataField="ROD_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lbtnAction" runat="server" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Uc_Paginacao1" runat="server" />
<asp:HiddenField ID="hidIndex" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
