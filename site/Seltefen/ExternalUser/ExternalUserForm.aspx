<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExternalUserForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litLoginType" runat="server" />
    <asp:DropDownList ID="ddlLoginType" runat="server"></asp:DropDownList>
    <asp:Literal ID="litLogin" runat="server" />
    <asp:TextBox ID="txtLogin" runat="server" />
    <div id="pLogin" runat="server"></div>
    <asp:Literal ID="litEmail" runat="server" />
    <asp:TextBox ID="txtEmail" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="litUser" runat="server" />
    <asp:TextBox ID="txtUser" runat="server" />
    <asp:ImageButton ID="imbUserSearch" runat="server" />
    <asp:HiddenField ID="hidUserId" runat="server" />
    <asp:Literal ID="litPassword" runat="server" />
    <asp:TextBox ID="txtPassword" runat="server" />
    <div id="pPassword" runat="server"></div>
    <asp:Literal ID="litPasswordConf" runat="server" />
    <asp:TextBox ID="txtPasswordConf" runat="server" />
    <div id="pPasswordConf" runat="server"></div>
    <asp:LinkButton ID="lnkNewPasswordRequest" runat="server" OnClick="lnkNewPasswordRequest_Click" />
    <div id="pNewPasswordRequest" runat="server"></div>
    <asp:Literal ID="litWebProduct" runat="server" />
    <asp:DropDownList ID="ddlWebProduct" runat="server"></asp:DropDownList>
    <div id="pWebProducts" runat="server"></div>
    <asp:Literal ID="litTransProv" runat="server" />
    <asp:ListBox ID="lstTransProv" runat="server"></asp:ListBox>
    <asp:ImageButton ID="btnInsertSelected" runat="server" OnClick="btnInsertSelected_Click" />
    <asp:ImageButton ID="btnInsertAll" runat="server" OnClick="btnInsertAll_Click" />
    <asp:ImageButton ID="btnRemoveAll" runat="server" OnClick="btnRemoveAll_Click" />
    <asp:ImageButton ID="btnRemoveSelected" runat="server" OnClick="btnRemoveSelected_Click" />
    <asp:ListBox ID="lstTransProvSelected" runat="server"></asp:ListBox>
    <div id="divTransProv" runat="server"></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
