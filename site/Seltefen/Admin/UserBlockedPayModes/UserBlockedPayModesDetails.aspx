<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="UserBlockedPayModesDetails" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
User <asp:Literal ID="litUserName" runat="server" />
<asp:GridView ID="grdUserBlockedPayModesDetails" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="PM_DESC" HeaderText="Payment mode" />
    <asp:BoundField DataField="USRBPM_INCLUDEDDATE" HeaderText="Blocked on" />
    <asp:BoundField DataField="USRBPM_INCLUDEDOPERATOR" HeaderText="Blocked by" />
    <asp:BoundField DataField="USRBPM_EXCLUDEDDATE" HeaderText="Lifted on" />
    <asp:BoundField DataField="USRBPM_EXCLUDEDOPERATOR" HeaderText="Lifted by" />
    <asp:BoundField DataField="USRBPM_STATUS" HeaderText="Status" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_OnClick" />
</asp:Content>
