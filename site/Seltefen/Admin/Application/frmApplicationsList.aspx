<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmApplicationsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="bntInsert" runat="server" Text="bntInsert" OnClick="bntInsert_Click" />
<asp:Literal ID="litApp" runat="server" />
<asp:TextBox ID="txtApp" runat="server" />
<asp:Literal ID="litIssuer" runat="server" />
<asp:DropDownList ID="ddlIssuer" runat="server" />
<asp:Literal ID="litDescShort" runat="server" />
<asp:TextBox ID="txtDescShort" runat="server" />
<asp:Literal ID="litDescLong" runat="server" />
<asp:TextBox ID="txtDescLong" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:GridView ID="grdApplications" runat="server" AutoGenerateColumns="true" OnRowCommand="grdApplications_RowCommand" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
