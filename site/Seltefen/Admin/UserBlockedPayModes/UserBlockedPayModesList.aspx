<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UserBlockedPayModesList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<fieldset>
Payment mode <asp:DropDownList ID="ddlPaymentForm" runat="server" />
User <asp:TextBox ID="txtUser" runat="server" />
CPF <asp:TextBox ID="txtCPF" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</fieldset>
<asp:GridView ID="grdLockPaymentForm" runat="server" AutoGenerateColumns="false" OnRowCommand="grdLockPaymentForm_RowCommand" OnRowDataBound="grdLockPaymentForm_RowDataBound">
  <Columns>
    <asp:HyperLinkField DataTextField="USR_NAME" HeaderText="User" DataNavigateUrlFields="USR_ID,USR_NAME" DataNavigateUrlFormatString="UserBlockedPayModesDetails.aspx?USR_ID={0}&amp;USR_NAME={1}" />
    <asp:BoundField DataField="PM_DESC" HeaderText="Payment mode" />
    <asp:BoundField DataField="USRBPM_INCLUDEDDATE" HeaderText="Blocked on" />
    <asp:BoundField DataField="USRBPM_INCLUDEDOPERATOR" HeaderText="Blocked by" />
    <asp:TemplateField><ItemTemplate>
      <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("USRBPM_ID") %>' />
      <asp:ImageButton ID="imbDelete" runat="server" CommandName="Exclude" CommandArgument='<%# Container.DataItemIndex %>' ImageUrl="~/Images/icon-delete.gif" AlternateText="Exclude" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
