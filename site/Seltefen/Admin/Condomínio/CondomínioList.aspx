<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.CondomínioList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:GridView ID="grdCondo" runat="server" OnRowCommand="grdImages_RowCommand" OnRowDataBound="grdImages_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" /><asp:HiddenField ID="hidRowDesc" runat="server" /><asp:HiddenField ID="hidStatus" runat="server" /><asp:ImageButton ID="imbStatus" runat="server" /><asp:ImageButton ID="btnAlter" runat="server" /></ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <asp:TextBox ID="txtDesc" runat="server" />
    <asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
