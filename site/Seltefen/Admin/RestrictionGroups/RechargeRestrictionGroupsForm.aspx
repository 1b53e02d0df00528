<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.RechargeRestrictionGroupsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="litID" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<asp:Literal ID="litTabName" runat="server" />
<asp:Literal ID="litPeriodUseType" runat="server" />
<asp:DropDownList ID="ddlPeriodUseType" runat="server" />
<asp:Literal ID="litLimit" runat="server" />
<asp:TextBox ID="txtLimit" runat="server" />
<asp:Button ID="btnInsertRestriction" runat="server" Text="InsertRestriction" OnClick="btnInsertRestriction_Click" />
<asp:GridView ID="grdRestrictions" runat="server" AutoGenerateColumns="true" OnRowCommand="grdRestrictions_RowCommand" OnRowDataBound="grdRestrictions_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:ImageButton ID="imbStatus" runat="server" CommandName="imbStatus" />
<asp:HiddenField ID="hidRowId" runat="server" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Panel ID="pnlTabs" runat="server" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
<asp:HiddenField ID="vHidRowId" runat="server" />
</asp:Content>
