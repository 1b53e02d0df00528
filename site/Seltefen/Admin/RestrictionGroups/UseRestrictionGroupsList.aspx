<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UseRestrictionGroupsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litID" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:GridView ID="grdUseRestrictionGroups" runat="server" AutoGenerateColumns="true" OnRowCommand="grdUseRestrictionGroups_RowCommand" OnRowDataBound="grdUseRestrictionGroups_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:HiddenField ID="hidRowId" runat="server" />
<asp:HiddenField ID="hidStatus" runat="server" />
<asp:ImageButton ID="imbStatus" runat="server" CommandName="imbStatus" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
