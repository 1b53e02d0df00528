<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.TempPersonnelRequest" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="ltlDadosProvisorio" runat="server" Text="Dados dos provisórios" />
    <asp:ValidationSummary ID="vsuPage" runat="server" />
    <asp:Label ID="lblTP_ID" runat="server" Text="Operadora" />
    <asp:DropDownList ID="ddlTP_ID" runat="server"></asp:DropDownList>
    <asp:Label ID="lblPF_ID" runat="server" Text="Função" />
    <asp:DropDownList ID="ddlPF_ID" runat="server" OnSelectedIndexChanged="ddlPF_ID_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:Label ID="lblUSR_NAME" runat="server" Text="Nome" />
    <asp:TextBox ID="txtUSR_NAME" runat="server" />
    <asp:Label ID="lblPRS_HRID" runat="server" Text="Matrícula inicial" />
    <asp:TextBox ID="txtPRS_HRID" runat="server" />
    <asp:Label ID="lblQty" runat="server" Text="Quantidade" />
    <asp:TextBox ID="txtQty" runat="server" />
    <asp:Image ID="imgPhoto" runat="server" ImageUrl="../../../Images/noPhoto.png" />
    <asp:FileUpload ID="fUpload" runat="server" />
    <asp:Button ID="btnUpload" runat="server" OnClick="btnUpload_Click" Text="Gerar" />
</asp:Content>
