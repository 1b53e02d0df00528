<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.OrderReactivation" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litCard" runat="server" Text="Card" /> <asp:TextBox ID="txtCard" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
</fieldset>
<div id="divCardInfo" runat="server">
<asp:Literal ID="litName" runat="server" Text="Name" /> <asp:Label ID="lblName" runat="server" />
<asp:Literal ID="litDocument" runat="server" Text="Document" /> <asp:Label ID="lblDocument" runat="server" />
<asp:Literal ID="litBirthDate" runat="server" Text="Birth date" /> <asp:Label ID="lblBirthDate" runat="server" />
<asp:GridView ID="grdOrders" runat="server" AutoGenerateColumns="false" OnRowCommand="grdOrders_RowCommand" OnRowDataBound="grdOrders_RowDataBound">
  <Columns>
    <asp:BoundField DataField="ROM_RECEIPTNBR" HeaderText="Receipt" />
    <asp:BoundField DataField="PRV_SHORTDESC" HeaderText="Provider" />
    <asp:BoundField DataField="APP_DESCSHORT" HeaderText="Application" />
    <asp:BoundField DataField="ROM_MEMODATE" HeaderText="Released on" />
    <asp:BoundField DataField="RVG_DAYSTORECHARGE" HeaderText="Expired on" />
    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkReactivate" runat="server" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</div>
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
