<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.OrderDetailForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litProviderID" runat="server" />
<asp:Label ID="lblProviderID" runat="server" />
<asp:Literal ID="litProvider" runat="server" />
<asp:Label ID="lblProviderDesc" runat="server" />
<asp:Literal ID="litOrderNumber" runat="server" />
<asp:Label ID="lblOrderNumber" runat="server" />
<asp:Literal ID="litDate" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Literal ID="litDayPay" runat="server" />
<asp:Label ID="lblDayPay" runat="server" />
<asp:Literal ID="litMemoDate" runat="server" />
<asp:Label ID="lblMemoDate" runat="server" />
<asp:Literal ID="litValue" runat="server" />
<asp:Label ID="lblValue" runat="server" />
<asp:Literal ID="litValuePay" runat="server" />
<asp:Label ID="lblValuePay" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:Label ID="lblStatus" runat="server" />
<asp:Literal ID="litBilletValue" runat="server" />
<asp:Label ID="lblBilletValue" runat="server" />
<asp:Literal ID="litAdminTax" runat="server" />
<asp:Label ID="lblAdminTax" runat="server" />
<asp:Literal ID="litBilletTax" runat="server" />
<asp:Label ID="lblBilletTax" runat="server" />
<asp:Literal ID="litRechargeTitle" runat="server" />
<asp:GridView ID="grdRechargeOrder" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdRechargeOrder_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:Label ID="lblCard" runat="server" />
<asp:Label ID="lblStatus" runat="server" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_PaginacaoRechargeOrder" runat="server" />
<asp:Literal ID="litCardTitle" runat="server" />
<asp:GridView ID="grdCardOrder" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdCardOrder_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:Label ID="lblCard" runat="server" />
<asp:Label ID="lblStatus" runat="server" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_PaginacaoCardOrder" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<fieldset id="fdsMainRechargeOrder" runat="server"></fieldset>
</asp:Content>
