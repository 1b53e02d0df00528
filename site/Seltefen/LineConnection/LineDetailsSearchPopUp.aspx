<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineDetailsSearchPopUp" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:TextBox ID="txtTranspProvider" runat="server" />
    <asp:TextBox ID="txtCode" runat="server" />
    <asp:TextBox ID="txtName" runat="server" />
    <asp:GridView ID="grdLineDetails" runat="server" AllowSorting="true" AllowPaging="true" OnSorting="Interface_SortingGrid" OnPageIndexChanging="grdLineDetails_PageIndexChanging" OnRowDataBound="grdLineDetails_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidTpId" runat="server" Value='<%# Eval("TP_ID") %>' /><asp:ImageButton ID="imgSelect" runat="server" /></ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
</asp:Content>
