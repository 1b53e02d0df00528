<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LowManual" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
Released after <asp:TextBox ID="txtIssueDate" runat="server" />
<asp:RadioButtonList ID="rdbSelectCard" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rdbSelectCard_SelectedIndexChanged" RepeatDirection="Horizontal">
  <asp:ListItem Value="0" Text="All cards" Selected="True" />
  <asp:ListItem Value="1" Text="One card" />
</asp:RadioButtonList>
<asp:Label ID="lblCardNumber" runat="server" Text="Card" Visible="false" />
<asp:TextBox ID="txtCardNumber" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="rfvCardNumber" runat="server" ControlToValidate="txtCardNumber" ErrorMessage="*" Enabled="false" />
<asp:Button ID="btnSeach" runat="server" Text="Search" OnClick="btnSeach_Click" />
</fieldset>
<asp:GridView ID="dgdOpenCards" runat="server" AutoGenerateColumns="false" OnRowCommand="dgdOpenCards_RowCommand" OnRowDataBound="dgdOpenCards_RowDataBound">
  <Columns>
    <asp:TemplateField HeaderText="Card"><ItemTemplate><asp:LinkButton ID="lbtnCard" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="PRV_ID" HeaderText="Provider" />
    <asp:BoundField DataField="ROM_RECEIPTNBR" HeaderText="Receipt" />
    <asp:BoundField DataField="ROM_MEMODATE" HeaderText="Released on" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="ROD_AMOUNT" HeaderText="Value" />
    <asp:BoundField DataField="CAC_RSN" HeaderText="Card sequence" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
