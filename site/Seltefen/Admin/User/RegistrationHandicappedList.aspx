<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.User.RegistrationHandicappedList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="litName" runat="server" />
    <asp:TextBox ID="txtName" runat="server" />
    <asp:Label ID="litNameMother" runat="server" />
    <asp:TextBox ID="txtNameMother" runat="server" />
    <asp:Label ID="litBirthDate" runat="server" />
    <asp:TextBox ID="txtBirthDate" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:GridView ID="grdHistory" runat="server" OnRowDataBound="grdHistory_RowDataBound" OnRowCommand="grdHistory_RowCommand"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
