<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderConditionsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="_HiddenField" runat="server" />
<asp:HiddenField ID="_CodHiddenField" runat="server" />
<asp:HiddenField ID="hidSoftwareId" runat="server" />
<asp:HiddenField ID="hdnModulo" runat="server" />
<asp:Literal ID="litDescripition" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:GridView ID="grdProviderConditions" runat="server" AutoGenerateColumns="true" OnRowCommand="grdProviderConditions_RowCommand" OnRowDataBound="grdProviderConditions_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:HiddenField ID="hidRowId" runat="server" />
<asp:HiddenField ID="hidStatus" runat="server" />
<asp:ImageButton ID="imbStatus" runat="server" CommandName="imbStatus" />
<asp:HyperLink ID="lnkEdit" runat="server" />
<asp:ImageButton ID="imbPermission" runat="server" CommandName="imbPermission" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
