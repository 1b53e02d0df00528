<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_CardActions_Form" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:TextBox ID="txtID" runat="server" ReadOnly="true" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:DropDownList ID="ddlApplication" runat="server" />
<asp:DropDownList ID="ddlProduct" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
