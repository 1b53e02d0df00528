<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.InvoiceList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:Literal ID="litOrderId" runat="server" />
<asp:TextBox ID="txtOrderId" runat="server" />
<asp:Literal ID="litIssuedInvoice" runat="server" />
<asp:TextBox ID="txtIssuedInvoice" runat="server" />
<asp:Literal ID="litId" runat="server" />
<asp:TextBox ID="txtId" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litStartDate" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:Literal ID="litEndDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:Literal ID="litStartEmissionDate" runat="server" />
<asp:TextBox ID="txtStartEmissionDate" runat="server" />
<asp:Literal ID="litEndEmissionDate" runat="server" />
<asp:TextBox ID="txtEndEmissionDate" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
<asp:Button ID="btnExport" runat="server" />
<asp:Literal ID="litResult" runat="server" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
<asp:GridView ID="grdInvoice" runat="server" AutoGenerateColumns="true" OnItemDataBound="grdInvoice_ItemDataBound" OnRowCommand="grdInvoice_RowCommand"><Columns><asp:TemplateField><ItemTemplate><asp:ImageButton ID="changeStatus" runat="server" /> <asp:CheckBox ID="checkInvoice" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Label ID="lbltext" runat="server" />
<asp:Literal ID="litConfirmStatusChange" runat="server" />
<asp:Literal ID="litConfirmStatusResend" runat="server" />
</asp:Content>
