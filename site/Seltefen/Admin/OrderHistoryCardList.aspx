<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.OrderHistoryCardList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litCard" runat="server" Text="Card" /> <asp:TextBox ID="txtCardNumber" runat="server" />
<asp:RequiredFieldValidator ID="rqdCardNumber" runat="server" ControlToValidate="txtCardNumber" ErrorMessage="*" />
<asp:CustomValidator ID="cstCardDigit" runat="server" />
<asp:Button ID="btnRsearch" runat="server" Text="Search" OnClick="btnResearch_Click" />
</fieldset>
<asp:GridView ID="grdOrderHistory" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdOrderHistory_RowDataBound">
  <Columns>
    <asp:BoundField DataField="ROM_RECEIPTNBR" HeaderText="Receipt" />
    <asp:BoundField DataField="ROM_REMOTEORDERDATE" HeaderText="Ordered on" />
    <asp:BoundField DataField="ROD_AMOUNT" HeaderText="Value" />
    <asp:BoundField DataField="ROM_MEMODATE" HeaderText="Released on" />
    <asp:BoundField DataField="ROM_STATUS" HeaderText="Status" />
    <asp:BoundField DataField="ROM_EXPDATE" HeaderText="Expires on" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="CAC_RSN" HeaderText="Card sequence" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
