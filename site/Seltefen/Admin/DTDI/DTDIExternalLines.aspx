<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DTDIExternalLinesForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <div id="fdsMainForm" runat="server">
    <asp:Literal ID="litIssId" runat="server" Text="Issuer" />
    <asp:DropDownList ID="ddlIssId" runat="server"></asp:DropDownList>
    <asp:Literal ID="litLineId" runat="server" Text="Line" />
    <asp:TextBox ID="txtLineId" runat="server" />
    <asp:Literal ID="litLineDesc" runat="server" Text="Description" />
    <asp:TextBox ID="txtLineDesc" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnClean" runat="server" Text="Clear" OnClick="btnClean_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    </div>
    <%-- The row commands carry the row's index; its id is in hidRowId. --%>
    <asp:GridView ID="grdDTDIExternalLines" runat="server" AutoGenerateColumns="false" OnRowCommand="grdDTDIExternalLines_RowCommand" OnRowDataBound="grdDTDIExternalLines_RowDataBound">
        <Columns>
            <asp:TemplateField><ItemTemplate>
                <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("DEL_ID") %>' />
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="EditRow" CommandArgument='<%# Container.DataItemIndex %>' Text="Edit" />
            </ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="ISS_ID" HeaderText="Issuer" />
            <asp:BoundField DataField="DEL_LINEID" HeaderText="Line" />
            <asp:BoundField DataField="DEL_DESCSHORT" HeaderText="Description" />
            <asp:TemplateField><ItemTemplate>
                <asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Container.DataItemIndex %>' AlternateText="Delete" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
