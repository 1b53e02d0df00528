<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_Locations_Form" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litID" runat="server" />
    <asp:TextBox ID="txtID" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="litDescription" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litType" runat="server" />
    <asp:TextBox ID="txtType" runat="server" />
    <asp:Literal ID="litLongDescription" runat="server" />
    <asp:TextBox ID="txtLongDescription" runat="server" />
    <asp:Literal ID="litLocation" runat="server" />
    <asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <div id="divProducts" runat="server"></div>
    <asp:Panel ID="pnlProducts" runat="server">
    <asp:Literal ID="litRelactionProduct" runat="server" />
    <asp:Literal ID="litAvailable" runat="server" />
    <asp:Literal ID="litRelated" runat="server" />
    <asp:ListBox ID="lstProducts" runat="server"></asp:ListBox>
    <asp:ImageButton ID="btnInsertSelected" runat="server" OnClick="btnInsertSelected_Click" />
    <asp:ImageButton ID="btnInsertAll" runat="server" OnClick="btnInsertAll_Click" />
    <asp:ImageButton ID="btnRemoveAll" runat="server" OnClick="btnRemoveAll_Click" />
    <asp:ImageButton ID="btnRemoveSelected" runat="server" OnClick="btnRemoveSelected_Click" />
    <asp:ListBox ID="lstProductsSelected" runat="server"></asp:ListBox>
    </asp:Panel>
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
