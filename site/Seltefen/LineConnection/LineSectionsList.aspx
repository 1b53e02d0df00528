<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineSectionsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- The search pop-ups write the chosen id into the hidden field and its description into the text box. --%>
    <div id="fdsFilterArea" runat="server">
    <asp:Literal ID="litTranspProvider" runat="server" Text="Operator" />
    <asp:TextBox ID="txtTranspProvider" runat="server" />
    <asp:ImageButton ID="imgTranspProviderSearch" runat="server" AlternateText="Search" />
    <asp:ImageButton ID="imgTranspProviderClear" runat="server" AlternateText="Clear" OnClick="imgTranspProviderClear_Click" />
    <asp:HiddenField ID="hidTranspProviderId" runat="server" />
    <asp:Literal ID="litLine" runat="server" Text="Line" />
    <asp:TextBox ID="txtLine" runat="server" />
    <asp:ImageButton ID="imgLineSearch" runat="server" AlternateText="Search" OnClick="imgLineSearch_Click" />
    <asp:ImageButton ID="imgLineClear" runat="server" AlternateText="Clear" OnClick="imgLineClear_Click" />
    <asp:HiddenField ID="hidLineDetailsId" runat="server" />
    <asp:Literal ID="litStation" runat="server" Text="Section" />
    <asp:TextBox ID="txtSection" runat="server" />
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
    <asp:Button ID="btnInsert" runat="server" Text="New" OnClick="btnInsert_Click" />
    </div>
    <%-- The row commands carry the row's index; its keys are in hidLdId and hidLsId. --%>
    <asp:GridView ID="grdLineSections" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="Interface_SortingGrid" OnRowCommand="grdLineSections_RowCommand" OnRowDataBound="grdLineSections_RowDataBound">
        <Columns>
            <asp:BoundField DataField="TP_DESC" HeaderText="Operator" SortExpression="TP_DESC" />
            <asp:BoundField DataField="LD_DESC" HeaderText="Line" SortExpression="LD_DESC" />
            <asp:BoundField DataField="LS_ID" HeaderText="Id" SortExpression="LS_ID" />
            <asp:BoundField DataField="LS_DESC" HeaderText="Section" SortExpression="LS_DESC" />
            <asp:TemplateField><ItemTemplate>
                <asp:HiddenField ID="hidLdId" runat="server" Value='<%# Eval("LD_ID") %>' />
                <asp:HiddenField ID="hidLsId" runat="server" Value='<%# Eval("LS_ID") %>' />
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' Text="Edit" />
                <asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Container.DataItemIndex %>' AlternateText="Delete" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
