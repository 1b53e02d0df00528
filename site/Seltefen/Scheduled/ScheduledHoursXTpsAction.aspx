<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ScheduledHoursXTpsAction" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="fdsMainForm" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:Literal ID="litScheduledHoursGroup" runat="server" Text="Hours group" />
    <asp:TextBox ID="txtScheduleHoursGroup" runat="server" ReadOnly="true" />
    <asp:Literal ID="litHours" runat="server" Text="Hour" />
    <asp:TextBox ID="txtHours" runat="server" ReadOnly="true" />
    <asp:Literal ID="litMaxQtde" runat="server" Text="Maximum quantity" />
    <asp:TextBox ID="txtMaxQtde" runat="server" ReadOnly="true" />
    <asp:HiddenField ID="hidTxtFields" runat="server" />
    <div id="gridActions" runat="server">
    <asp:Repeater ID="rptActions" runat="server" OnItemDataBound="rptActions_ItemDataBound">
      <HeaderTemplate><table><tr><th>Action</th><th>Quantity</th></tr></HeaderTemplate>
      <ItemTemplate><tr><td><input type="hidden" id="hidTPSA_ID" runat="server" value='<%# Eval("TPSA_ID") %>' /><%# Eval("TPSA_DESC") %></td>
        <td><input type="text" id="txtTPSA_QTY" runat="server" value='<%# Eval("TPSSHO_QTYMAX") %>' /></td></tr></ItemTemplate>
      <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    </div>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    </div>
</asp:Content>
