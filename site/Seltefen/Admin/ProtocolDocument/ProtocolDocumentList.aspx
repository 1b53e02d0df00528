<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProtocolDocumentList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
    <asp:Button ID="btnInsertProtocolConfirmation" runat="server" OnClick="btnInsertProtocolConfirmation_Click" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
    <div id="fdsFilterArea" runat="server"></div>
    <asp:DropDownList ID="ddlCardDesign" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlTypeProtocol" runat="server"></asp:DropDownList>
    <asp:GridView ID="grdDocumentProtocol" runat="server" OnRowCommand="grdDocumentProtocol_RowCommand" OnRowDataBound="grdDocumentProtocol_RowDataBound"></asp:GridView>
    <asp:Literal ID="litCardDesign" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:Literal ID="litTypeProtocol" runat="server" />
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
