<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UserTemporaryInfoList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:GridView ID="grdUserTemporaryInfo" runat="server" OnRowDataBound="grdUserTemporaryInfo_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate><asp:HyperLink ID="lUserCadLink" runat="server" /></ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <asp:TextBox ID="txtCard" runat="server" />
    <asp:TextBox ID="txtUTI_BIRTHDATE" runat="server" />
    <asp:TextBox ID="txtUTI_DOCUMENTNBR" runat="server" />
    <asp:TextBox ID="txtUTI_DOCUMENTNBR2" runat="server" />
    <asp:TextBox ID="txtUTI_PHONENBR" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
