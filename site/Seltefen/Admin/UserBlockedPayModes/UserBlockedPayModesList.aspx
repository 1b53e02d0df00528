<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UserBlockedPayModesList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:DropDownList ID="ddlPaymentForm" runat="server" />
<asp:TextBox ID="txtUser" runat="server" />
<asp:TextBox ID="txtCPF" runat="server" />
<asp:GridView ID="grdLockPaymentForm" runat="server" AutoGenerateColumns="true" OnRowCommand="grdLockPaymentForm_RowCommand" OnRowDataBound="grdLockPaymentForm_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:ImageButton ID="imbDelete" runat="server" CommandName="imbDelete" />
<asp:HiddenField ID="hidRowId" runat="server" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
