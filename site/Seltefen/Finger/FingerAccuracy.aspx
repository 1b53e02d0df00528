<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.FingerAccuracy" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litId" runat="server" Text="Id" />
    <asp:TextBox ID="txtId" runat="server" />
    <asp:Literal ID="litDescription" runat="server" Text="Description" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litQtyMinAttempts" runat="server" Text="Min. tries" />
    <asp:TextBox ID="txtQtyMinAttempts" runat="server" />
    <input type="checkbox" id="chkAllowSystemAlter" runat="server" />
    <asp:Literal ID="litAlterPrecision" runat="server" Text="System may change the accuracy" />
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="btnInsertPrecision" runat="server" Text="New detail" OnClick="btnInsertPrecision_Click" />
    <%-- The setting's active details: Edit opens FingerAccuracyDetails.aspx, Delete inactivates. --%>
    <asp:GridView ID="grdDetails" runat="server" OnRowCommand="grdDetails_RowCommand" OnRowDataBound="grdDetails_RowDataBound"><Columns><asp:TemplateField><ItemTemplate><asp:ImageButton ID="imgEdit" runat="server" CommandName="EditCommand" CommandArgument='<%# Eval("FPAD_ID") %>' AlternateText="Edit" /><asp:ImageButton ID="imgDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("FPAD_ID") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <asp:HiddenField ID="hdnIsUpdate" runat="server" />
    <div id="Fieldset1" runat="server"></div>
</asp:Content>
