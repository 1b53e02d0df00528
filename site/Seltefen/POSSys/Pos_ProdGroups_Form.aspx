<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_ProdGroups_Form" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsMainForm" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="lblID" runat="server" />
<asp:TextBox ID="txtID" runat="server" ReadOnly="true" />
<asp:Literal ID="lblStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="lblShortDescription" runat="server" />
<asp:TextBox ID="txtShortDescription" runat="server" />
<asp:Literal ID="lblLongDescription" runat="server" />
<asp:TextBox ID="txtLongDescription" runat="server" />
</fieldset>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
