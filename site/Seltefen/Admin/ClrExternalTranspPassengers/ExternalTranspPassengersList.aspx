<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExternalTranspPassengersList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:DropDownList ID="ddlTransportProvider" runat="server" />
<asp:DropDownList ID="ddlCreditType" runat="server" />
<asp:GridView ID="grdExternalTranspPassengers" runat="server" AutoGenerateColumns="false" OnRowCommand="grdExternalTranspPassengers_RowCommand" OnRowDataBound="grdExternalTranspPassengers_RowDataBound">
  <Columns>
    <asp:BoundField DataField="CLRC_PERIOD" HeaderText="Period" />
    <asp:BoundField DataField="TP_DESC" HeaderText="Transport provider" />
    <asp:BoundField DataField="CLRCT_DESC" HeaderText="Credit type" />
    <asp:BoundField DataField="CLRETPSG_PSGQTY" HeaderText="Passengers" />
    <asp:TemplateField><ItemTemplate>
      <asp:ImageButton ID="imbEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("CLRETPSG_ID") %>' AlternateText="Edit" />
      <asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("CLRETPSG_ID") %>' AlternateText="Delete" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Insert" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
