<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineSectionsSearchPopUp" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litTranspProvider" runat="server" />
    <asp:TextBox ID="txtTranspProvider" runat="server" />
    <asp:Literal ID="litLineDetail" runat="server" />
    <asp:TextBox ID="txtLine" runat="server" />
    <asp:Literal ID="litCode" runat="server" />
    <asp:TextBox ID="txtCode" runat="server" />
    <asp:Literal ID="litName" runat="server" />
    <asp:TextBox ID="txtName" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
    <div id="fdsSearchList" runat="server"></div>
    <asp:GridView ID="grdLineSections" runat="server" AllowSorting="true" OnSorting="Interface_SortingGrid" AllowPaging="true" OnPageIndexChanging="grdLineSections_PageIndexChanging" OnRowDataBound="grdLineSections_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidTpId" runat="server" Value='<%# Eval("TP_ID") %>' /><asp:HiddenField ID="hidLdId" runat="server" Value='<%# Eval("LD_ID") %>' /><asp:ImageButton ID="imgSelect" runat="server" /></ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
</asp:Content>
