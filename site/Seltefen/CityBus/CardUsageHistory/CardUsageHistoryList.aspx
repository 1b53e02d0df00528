<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.CardUsageHistoryList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
User <asp:TextBox ID="txtUserId" runat="server" />
Name <asp:TextBox ID="txtUserName" runat="server" />
<%-- the combos are bound to lists of ListItem: their text and value --%>
Month <asp:DropDownList ID="ddlMonth" runat="server" DataTextField="Text" DataValueField="Value" />
Year <asp:DropDownList ID="ddlYear" runat="server" DataTextField="Text" DataValueField="Value" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<%-- RowDataBound reads the fare (cell 5) and the fare with bonus (cell 7) and writes the bonus percentage into cell 6 --%>
<asp:GridView ID="grdUsagePlanClosure" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdUsagePlanClosure_RowDataBound">
  <Columns>
    <asp:BoundField DataField="UPCDT_USRNAME" HeaderText="Name" />
    <asp:BoundField DataField="UPCDT_CARDNUMBER" HeaderText="Card" />
    <asp:BoundField DataField="UPCDT_USAGEDATE" HeaderText="Date" />
    <asp:BoundField DataField="UPCDT_LINEDESC" HeaderText="Line" />
    <asp:BoundField DataField="UPCDT_BONUSDESC" HeaderText="Bonus" />
    <asp:BoundField DataField="UPCDT_FAREVALUE" HeaderText="Fare" />
    <asp:TemplateField HeaderText="Bonus %" />
    <asp:BoundField DataField="UPCDT_FAREVALUEWITHBONUS" HeaderText="Fare with bonus" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="Print" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
