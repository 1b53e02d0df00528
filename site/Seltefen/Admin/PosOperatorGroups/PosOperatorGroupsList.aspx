<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PosOperatorGroupsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:TextBox ID="txtID" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:GridView ID="grdPosOperatorGroup" runat="server" OnRowCommand="grdPosOperatorGroup_RowCommand" OnRowDataBound="grdPosOperatorGroup_RowDataBound"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
