<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExternalCheckingAccountList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Insert" />
<asp:Literal ID="litPeriod" runat="server" />
<asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Literal ID="LitTransportProvider" runat="server" />
<asp:DropDownList ID="ddlTransportProvider" runat="server" />
<asp:Literal ID="litDate" runat="server" />
<asp:TextBox ID="txtDate" runat="server" />
<asp:Literal ID="litType" runat="server" />
<asp:DropDownList ID="ddlType" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:GridView ID="grdExternalCheckingAccount" runat="server" AutoGenerateColumns="true" OnRowCommand="grdExternalCheckingAccount_RowCommand" OnRowDataBound="grdExternalCheckingAccount_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" />
<asp:ImageButton ID="imbEdit" runat="server" CommandName="Edit" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
