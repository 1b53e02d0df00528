<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.OrderReactivation" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litCard" runat="server" />
<asp:TextBox ID="txtCard" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
<asp:Literal ID="litName" runat="server" />
<asp:Label ID="lblName" runat="server" />
<asp:Literal ID="litDocument" runat="server" />
<asp:Label ID="lblDocument" runat="server" />
<asp:Literal ID="litBirthDate" runat="server" />
<asp:Label ID="lblBirthDate" runat="server" />
<asp:GridView ID="grdOrders" runat="server" AutoGenerateColumns="true" OnRowCommand="grdOrders_RowCommand" OnRowDataBound="grdOrders_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="lnkReactivate" runat="server" CommandName="lnkReactivate" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<div id="divCardInfo" runat="server"></div>
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
