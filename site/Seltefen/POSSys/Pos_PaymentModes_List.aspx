<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_PaymentModes_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsertPosPaymentMode" runat="server" Text="InsertPosPaymentMode" OnClick="btnInsertPosPaymentMode_Click" />
<asp:Literal ID="litID" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litShortDescription" runat="server" />
<asp:TextBox ID="txtShortDescription" runat="server" />
<asp:Literal ID="litLongDescription" runat="server" />
<asp:TextBox ID="txtLongDescription" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:GridView ID="grdPos_PaymentModes" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_PaymentModes_RowCommand1" OnRowDataBound="grdPos_PaymentModes_RowDataBound">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PPM_CODE") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="PPM_CODE" HeaderText="Code" />
    <asp:BoundField DataField="PPM_SHORTDESC" HeaderText="Short description" />
    <asp:BoundField DataField="PPM_LONGDESC" HeaderText="Description" />
    <asp:BoundField DataField="PPM_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PPM_CODE") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
