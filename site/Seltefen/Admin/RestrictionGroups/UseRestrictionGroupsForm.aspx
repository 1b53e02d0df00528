<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UseRestrictionGroupsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:DropDownList ID="ddlPeriodUseType" runat="server" />
<asp:TextBox ID="txtLimit" runat="server" />
<asp:GridView ID="grdRestrictions" runat="server" AutoGenerateColumns="true" OnRowCommand="grdRestrictions_RowCommand" OnRowDataBound="grdRestrictions_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:ImageButton ID="imbStatus" runat="server" CommandName="imbStatus" />
<asp:HiddenField ID="hidRowId" runat="server" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<asp:Panel ID="pnlTabs" runat="server" />
<asp:Button ID="btnInsertRestriction" runat="server" Text="InsertRestriction" OnClick="btnInsertRestriction_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
