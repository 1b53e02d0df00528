<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_ProductsConditions_Form" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsMainForm" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="litID" runat="server" />
<asp:TextBox ID="txtID" runat="server" ReadOnly="true" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
</fieldset>
<asp:Panel ID="pnlProducts" runat="server">
<div id="divProducts" runat="server">
<asp:ListBox ID="lstProducts" runat="server" />
<asp:ImageButton ID="btnInsertSelected" runat="server" AlternateText="&gt;" OnClick="btnInsertSelected_Click" />
<asp:ImageButton ID="btnInsertAll" runat="server" AlternateText="&gt;&gt;" OnClick="btnInsertAll_Click" />
<asp:ImageButton ID="btnRemoveAll" runat="server" AlternateText="&lt;&lt;" OnClick="btnRemoveAll_Click" />
<asp:ImageButton ID="btnRemoveSelected" runat="server" AlternateText="&lt;" OnClick="btnRemoveSelected_Click" />
<asp:ListBox ID="lstProductsSelected" runat="server" />
</div>
</asp:Panel>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
