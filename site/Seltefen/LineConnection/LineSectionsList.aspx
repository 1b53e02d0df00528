<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineSectionsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litTranspProvider" runat="server" />
    <asp:TextBox ID="txtTranspProvider" runat="server" />
    <asp:ImageButton ID="imgTranspProviderSearch" runat="server" />
    <asp:ImageButton ID="imgTranspProviderClear" runat="server" OnClick="imgTranspProviderClear_Click" />
    <asp:HiddenField ID="hidTranspProviderId" runat="server" />
    <asp:Literal ID="litLine" runat="server" />
    <asp:TextBox ID="txtLine" runat="server" />
    <asp:ImageButton ID="imgLineSearch" runat="server" OnClick="imgLineSearch_Click" />
    <asp:ImageButton ID="imgLineClear" runat="server" OnClick="imgLineClear_Click" />
    <asp:HiddenField ID="hidLineDetailsId" runat="server" />
    <asp:Literal ID="litStation" runat="server" />
    <asp:TextBox ID="txtSection" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:GridView ID="grdLineSections" runat="server" AutoGenerateColumns="true" OnRowCommand="grdLineSections_RowCommand" OnRowDataBound="grdLineSections_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:HiddenField ID="hidLdId" runat="server" />
            <asp:HiddenField ID="hidLsId" runat="server" />
            <asp:ImageButton ID="imbDelete" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsFilterArea" runat="server"></div>
</asp:Content>
