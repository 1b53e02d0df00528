<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.InvoiceList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<fieldset id="fdsMainForm" runat="server">
<asp:Literal ID="litOrderId" runat="server" Text="Order" />
<asp:TextBox ID="txtOrderId" runat="server" />
<asp:Literal ID="litIssuedInvoice" runat="server" Text="Invoice number" />
<asp:TextBox ID="txtIssuedInvoice" runat="server" />
<asp:Literal ID="litId" runat="server" Text="Code" />
<asp:TextBox ID="txtId" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litStartDate" runat="server" Text="Registered from" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:Literal ID="litEndDate" runat="server" Text="to" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:Literal ID="litStartEmissionDate" runat="server" Text="Issued from" />
<asp:TextBox ID="txtStartEmissionDate" runat="server" />
<asp:Literal ID="litEndEmissionDate" runat="server" Text="to" />
<asp:TextBox ID="txtEndEmissionDate" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnExport" runat="server" Text="Export the checked invoices" OnClick="ExportTXT" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</fieldset>
<asp:Literal ID="litResult" runat="server" />
<asp:GridView ID="grdInvoice" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdInvoice_ItemDataBound" OnRowCommand="grdInvoice_RowCommand">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="checkInvoice" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="INV_ID" HeaderText="Code" />
    <asp:BoundField DataField="INV_ORDERID" HeaderText="Order" />
    <asp:BoundField DataField="INV_EXTERNALRECEIPTNBR" HeaderText="Invoice number" />
    <asp:BoundField DataField="INV_REGDATE" HeaderText="Registered" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="INV_INVOICESTATUS" HeaderText="Status" />
    <asp:BoundField DataField="INV_EMISSIONDATE" HeaderText="Issued" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="INV_EXTERNALBATCHNBR" HeaderText="Batch" />
    <asp:BoundField DataField="INV_EXTERNALMESSAGERECEIPT" HeaderText="Message" />
    <asp:TemplateField>
      <ItemTemplate><asp:ImageButton ID="changeStatus" runat="server" CommandName="ChangeStatus" CommandArgument='<%# Eval("INV_ID") + ";" + Eval("INV_ORDERID") %>' ImageUrl="~/Images/icon-reativar.gif" ToolTip="Issue again" /></ItemTemplate>
    </asp:TemplateField>
  </Columns>
</asp:GridView>
<asp:Label ID="lbltext" runat="server" />
<asp:Literal ID="litConfirmStatusChange" runat="server" />
<asp:Literal ID="litConfirmStatusResend" runat="server" />
</asp:Content>
