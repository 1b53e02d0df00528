<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineIntegrationGroupList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnInsertLineIntegrationGroup" runat="server" Text="New" OnClick="btnInsertLineIntegrationGroup_Click" />
    <div id="fdsMainForm" runat="server">
    <asp:Literal ID="litID" runat="server" Text="Id" />
    <asp:TextBox ID="txtID" runat="server" />
    <asp:Literal ID="litDescription" runat="server" Text="Description" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litStatus" runat="server" Text="Status" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    </div>
    <%-- grdLineIntegrationGroup_RowDataBound relabels cell 2, the status; "Edit" carries the group's id. --%>
    <asp:GridView ID="grdLineIntegrationGroup" runat="server" AutoGenerateColumns="false" OnRowCommand="grdLineIntegrationGroup_RowCommand" OnRowDataBound="grdLineIntegrationGroup_RowDataBound">
        <Columns>
            <asp:BoundField DataField="LIG_ID" HeaderText="Id" />
            <asp:BoundField DataField="LIG_DESC" HeaderText="Description" />
            <asp:BoundField DataField="LIG_STATUS" HeaderText="Status" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("LIG_ID") %>' Text="Edit" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
