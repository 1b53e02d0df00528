<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsagePlanBonusList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsertBonus" runat="server" OnClick="btnInsertBonus_Click" Text="InsertBonus" />
<asp:Literal ID="litId" runat="server" />
<asp:TextBox ID="txtId" runat="server" />
<asp:Literal ID="litValidity" runat="server" />
<asp:TextBox ID="txtValidityStart" runat="server" />
<asp:Literal ID="litUntil" runat="server" />
<asp:TextBox ID="txtValidityEnd" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litUsagePlan" runat="server" />
<asp:DropDownList ID="ddlUsagePlan" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:GridView ID="grdUsagePlanBonus" runat="server" AutoGenerateColumns="true" OnRowCommand="grdUsagePlanBonus_RowCommand" OnRowDataBound="grdUsagePlanBonus_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:HiddenField ID="hidRowId" runat="server" />
<asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
