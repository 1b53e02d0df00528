<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.TransportProviderSearchPopUp" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litCode" runat="server" />
    <asp:TextBox ID="txtCode" runat="server" />
    <asp:Literal ID="litName" runat="server" />
    <asp:TextBox ID="txtName" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
    <div id="fdsSearchList" runat="server"></div>
    <asp:GridView ID="grdTranspProvider" runat="server" AllowSorting="true" OnSorting="Interface_SortingGrid" AllowPaging="true" OnPageIndexChanging="grdTranspProvider_PageIndexChanging" OnRowDataBound="grdTranspProvider_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate><asp:ImageButton ID="imgSelect" runat="server" /></ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
</asp:Content>
