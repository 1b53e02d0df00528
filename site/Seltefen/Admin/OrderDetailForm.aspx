<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.OrderDetailForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsMainRechargeOrder" runat="server">
<asp:Literal ID="litProviderID" runat="server" Text="Provider" /> <asp:Label ID="lblProviderID" runat="server" />
<asp:Literal ID="litProvider" runat="server" Text="Name" /> <asp:Label ID="lblProviderDesc" runat="server" />
<asp:Literal ID="litOrderNumber" runat="server" Text="Order" /> <asp:Label ID="lblOrderNumber" runat="server" />
<asp:Literal ID="litDate" runat="server" Text="Date" /> <asp:Label ID="lblDate" runat="server" />
<asp:Literal ID="litDayPay" runat="server" Text="Paid on" /> <asp:Label ID="lblDayPay" runat="server" />
<asp:Literal ID="litMemoDate" runat="server" Text="Released on" /> <asp:Label ID="lblMemoDate" runat="server" />
<asp:Literal ID="litValue" runat="server" Text="Value" /> <asp:Label ID="lblValue" runat="server" />
<asp:Literal ID="litValuePay" runat="server" Text="Value paid" /> <asp:Label ID="lblValuePay" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:Label ID="lblStatus" runat="server" />
<asp:Literal ID="litBilletValue" runat="server" Text="Bank slip value" /> <asp:Label ID="lblBilletValue" runat="server" />
<asp:Literal ID="litAdminTax" runat="server" Text="Administration fee" /> <asp:Label ID="lblAdminTax" runat="server" />
<asp:Literal ID="litBilletTax" runat="server" Text="Bank slip fee" /> <asp:Label ID="lblBilletTax" runat="server" />
</fieldset>
<asp:Literal ID="litRechargeTitle" runat="server" Text="Recharges" />
<asp:GridView ID="grdRechargeOrder" runat="server" AutoGenerateColumns="false" DataKeyNames="ISS_ID,CD_ID,CRD_SNR,ROD_STATUS" OnRowDataBound="grdRechargeOrder_RowDataBound">
  <Columns>
    <asp:BoundField DataField="ROM_TRANID" HeaderText="Order" />
    <asp:TemplateField HeaderText="Card"><ItemTemplate><asp:Label ID="lblCard" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="RISTF_NAME" HeaderText="Name" />
    <asp:BoundField DataField="ROD_AMOUNT" HeaderText="Value" />
    <asp:BoundField DataField="ROD_AMOUNT2" HeaderText="Order total" />
    <asp:TemplateField HeaderText="Status"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_PaginacaoRechargeOrder" runat="server" Visible="false" />
<asp:Literal ID="litCardTitle" runat="server" Text="Cards" Visible="false" />
<asp:GridView ID="grdCardOrder" runat="server" AutoGenerateColumns="false" DataKeyNames="ISS_ID,CD_ID,CRD_SNR,CRDUSR_STATUS" OnRowDataBound="grdCardOrder_RowDataBound">
  <Columns>
    <asp:BoundField DataField="COM_ID" HeaderText="Order" />
    <asp:TemplateField HeaderText="Card"><ItemTemplate><asp:Label ID="lblCard" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="RISTF_NAME" HeaderText="Name" />
    <asp:BoundField DataField="COD_VALUE" HeaderText="Value" />
    <asp:TemplateField HeaderText="Status"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_PaginacaoCardOrder" runat="server" Visible="false" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
