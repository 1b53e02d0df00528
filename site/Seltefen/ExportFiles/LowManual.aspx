<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LowManualUpload" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <fieldset id="fdsFilterArea" runat="server">
        <asp:Literal ID="litFolderImport" runat="server" />
        <input type="file" id="upl_Archive" runat="server" />
        <div id="myHiddenDiv" runat="server">
            <img id="imgAnimatedImage" runat="server" alt="" />
            <asp:Literal ID="litUploading" runat="server" />
        </div>
        <asp:Button ID="btnProcess" runat="server" Text="Enviar" OnClick="btnProcess_Click" />
        <asp:Button ID="btnBack" runat="server" Text="Voltar" OnClick="btnBack_Click" />
    </fieldset>
</asp:Content>
