<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DevicexLine_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litLine" runat="server" />
    <asp:DropDownList ID="ddlLines" runat="server"></asp:DropDownList>
    <asp:Button ID="btnInsertLine" runat="server" OnClick="btnInsertLine_Click" />
    <div id="divInsertLine" runat="server"></div>
    <asp:GridView ID="grdLine" runat="server" OnRowCommand="grdLine_RowCommand"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
