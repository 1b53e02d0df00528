<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.FingerAccuracy" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litId" runat="server" />
    <asp:TextBox ID="txtId" runat="server" />
    <asp:Literal ID="litDescription" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litQtyMinAttempts" runat="server" />
    <asp:TextBox ID="txtQtyMinAttempts" runat="server" />
    <input type="checkbox" id="chkAllowSystemAlter" runat="server" />
    <asp:Literal ID="litAlterPrecision" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnInsertPrecision" runat="server" OnClick="btnInsertPrecision_Click" />
    <asp:GridView ID="grdDetails" runat="server" OnRowCommand="grdDetails_RowCommand" OnRowDataBound="grdDetails_RowDataBound"><Columns><asp:TemplateField><ItemTemplate><asp:ImageButton ID="imgDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("FPAD_ID") %>' /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:HiddenField ID="hdnIsUpdate" runat="server" />
    <div id="Fieldset1" runat="server"></div>
</asp:Content>
