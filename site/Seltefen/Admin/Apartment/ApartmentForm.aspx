<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="ApartmentForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:DropDownList ID="ddlCondominium" runat="server"></asp:DropDownList>
    <asp:TextBox ID="txtNumber" runat="server" />
    <asp:TextBox ID="txtIdentification" runat="server" />
    <asp:TextBox ID="txtRGI" runat="server" />
    <asp:DropDownList ID="ddlFreightage" runat="server"></asp:DropDownList>
    <asp:Button ID="btnConfirm" runat="server" OnClick="btnConfirm_Click" />
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" Text="Voltar" />
</asp:Content>
