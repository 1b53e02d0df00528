<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SecurityObjectsSearchPopUp" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litCode" runat="server" />
    <asp:TextBox ID="txtCode" runat="server" />
    <asp:Literal ID="litName" runat="server" />
    <asp:TextBox ID="txtName" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
    <asp:GridView ID="grdObject" runat="server" AllowSorting="true" OnSorting="Interface_SortingGrid" AllowPaging="true" OnPageIndexChanging="grdObject_PageIndexChanging" OnRowDataBound="grdObject_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate><asp:ImageButton ID="imgSelect" runat="server" /></ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <div id="fdsSearchList" runat="server"></div>
</asp:Content>
