<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_Receipt_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:TextBox ID="txtID" runat="server" />
    <asp:TextBox ID="txtShortDescription" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:GridView ID="grdPos_Receipt" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_Receipt_RowCommand1" OnRowDataBound="grdPos_Receipt_RowDataBound">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PR_CODE") %>' /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="PR_CODE" />
            <asp:BoundField DataField="PR_DESC" />
            <asp:BoundField DataField="PR_STATUS" />
            <asp:ButtonField CommandName="Edit" Text="Edit" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PR_CODE") %>' Text="Delete" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    <asp:Button ID="btnInsertPosReceipt" runat="server" Text="Insert" OnClick="btnInsertPosReceipt_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
