<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.TranspProvXScmDevice_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
Transport provider <asp:DropDownList ID="ddlTransportProvider" runat="server" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</fieldset>
<asp:GridView ID="grdTransportProvider" runat="server" AutoGenerateColumns="false" OnRowCommand="grdTransportProvider_RowCommand" OnRowDataBound="grdTransportProvider_RowDataBound">
  <Columns>
    <asp:BoundField DataField="TP_ID" HeaderText="Code" />
    <asp:BoundField DataField="DESCRIPTION" HeaderText="Transport provider" />
    <asp:BoundField DataField="SD_DESC" HeaderText="Device" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("TP_ID") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
