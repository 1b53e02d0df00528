<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.EmailManagement" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litEmailFrom" runat="server" />
<asp:TextBox ID="txtEmailFrom" runat="server" />
<asp:Literal ID="litEmailTo" runat="server" />
<asp:TextBox ID="txtEmailTo" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litNbrOfRetries" runat="server" />
<asp:TextBox ID="txtNbrOfRetries" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:GridView ID="grdSendMails" runat="server" OnRowCommand="grdSendMails_RowCommand" OnRowDataBound="grdSendMails_RowDataBound" AllowSorting="true" OnSorting="grdSendEmails_OnSorting" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateField><HeaderTemplate><asp:CheckBox ID="chkAddAll" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="chkAdd" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="SMA_ID" HeaderText="Id" />
    <asp:BoundField DataField="SMA_FROM" SortExpression="SMA_FROM" HeaderText="From" />
    <asp:BoundField DataField="SMA_TO" SortExpression="SMA_TO" HeaderText="To" />
    <asp:BoundField DataField="SMA_REGDATE" SortExpression="SMA_REGDATE" HeaderText="Registered" />
    <asp:BoundField DataField="SMA_LASTRETRYDATE" SortExpression="SMA_LASTRETRYDATE" HeaderText="Last retry" />
    <asp:BoundField DataField="SMA_ERROR" HeaderText="Status" />
    <asp:BoundField DataField="SMA_DELIVERYDATE" SortExpression="SMA_DELIVERYDATE" HeaderText="Delivered" />
    <asp:TemplateField HeaderText=""><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("SMA_ID") %>' /><asp:ImageButton ID="imbSendMail" runat="server" CommandName="SendMail" CommandArgument='<%# Eval("SMA_ID") %>' ImageUrl="~/Images/bt_email.png" /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText=""><ItemTemplate><asp:ImageButton ID="imbInactiveMail" runat="server" CommandName="InactiveMail" CommandArgument='<%# Eval("SMA_ID") %>' ImageUrl="~/Images/bt_excluir.png" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="SMA_STATUS" HeaderText="Code" />
    <asp:BoundField DataField="SMA_ID" HeaderText="Key" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnSendMails" runat="server" OnClick="btnSendMails_Click" Text="SendMails" />
<asp:Button ID="btnInactiveMails" runat="server" OnClick="btnInactiveMails_Click" Text="InactiveMails" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
