<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsagePlanAppFareList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsertFare" runat="server" OnClick="btnInsertFare_Click" Text="InsertFare" />
<asp:Literal ID="litApplication" runat="server" />
<asp:DropDownList ID="ddlAplication" runat="server" />
<asp:Literal ID="litPeriod" runat="server" />
<asp:TextBox ID="txtStartPeriod" runat="server" />
<asp:Literal ID="litUntil" runat="server" />
<asp:TextBox ID="txtEndPeriod" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:GridView ID="grdUsagePlanAppFare" runat="server" AutoGenerateColumns="true" OnRowCommand="grdUsagePlanAppFare_RowCommand" OnRowDataBound="grdUsagePlanAppFare_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:HiddenField ID="hidRowId" runat="server" />
<asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
