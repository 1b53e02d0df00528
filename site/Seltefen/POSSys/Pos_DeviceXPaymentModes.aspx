<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DeviceXPaymentModes" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:DropDownList ID="ddlPaymentMode" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    <asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
    <asp:GridView ID="grdPos_DeviceXPaymentModes" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_DeviceXPaymentModes_RowCommand" OnRowDataBound="grdPos_DeviceXPaymentModes_RowDataBound">
      <Columns>
        <asp:BoundField DataField="PD_CODE" HeaderText="Terminal" />
        <asp:BoundField DataField="PPM_CODE" HeaderText="Payment mode" />
        <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
        <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PPM_CODE") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao" runat="server" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
