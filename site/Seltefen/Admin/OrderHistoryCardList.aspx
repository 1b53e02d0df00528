<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.OrderHistoryCardList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litCard" runat="server" />
<asp:TextBox ID="txtCardNumber" runat="server" />
<asp:RequiredFieldValidator ID="rqdCardNumber" runat="server" ControlToValidate="txtCardNumber" />
<asp:CustomValidator ID="cstCardDigit" runat="server" />
<asp:Button ID="btnRsearch" runat="server" Text="Research" OnClick="btnResearch_Click" />
<asp:GridView ID="grdOrderHistory" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdOrderHistory_RowDataBound" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
