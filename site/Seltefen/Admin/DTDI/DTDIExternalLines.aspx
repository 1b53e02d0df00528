<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DTDIExternalLinesForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:Literal ID="litIssId" runat="server" />
    <asp:DropDownList ID="ddlIssId" runat="server"></asp:DropDownList>
    <asp:Literal ID="litLineId" runat="server" />
    <asp:TextBox ID="txtLineId" runat="server" />
    <asp:Literal ID="litLineDesc" runat="server" />
    <asp:TextBox ID="txtLineDesc" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnClean" runat="server" OnClick="btnClean_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:GridView ID="grdDTDIExternalLines" runat="server" AutoGenerateColumns="true" OnRowCommand="grdDTDIExternalLines_RowCommand" OnRowDataBound="grdDTDIExternalLines_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:HiddenField ID="hidRowId" runat="server" />
            <asp:ImageButton ID="imbDelete" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
