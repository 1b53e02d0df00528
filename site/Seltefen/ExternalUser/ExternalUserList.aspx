<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExternalUserList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litLogin" runat="server" />
    <asp:TextBox ID="txtLogin" runat="server" />
    <asp:Literal ID="litLoginType" runat="server" />
    <asp:DropDownList ID="ddlLoginType" runat="server"></asp:DropDownList>
    <asp:Literal ID="litEmail" runat="server" />
    <asp:TextBox ID="txtEmail" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:GridView ID="grdExternalUser" runat="server" AutoGenerateColumns="false" OnRowCommand="grdExternalUser_RowCommand" OnRowDataBound="grdExternalUser_RowDataBound">
        <Columns>
            <asp:BoundField DataField="EUSR_LOGIN" />
            <asp:BoundField DataField="EUSR_EMAIL" />
            <asp:BoundField DataField="USR_NAME" />
            <asp:BoundField DataField="EUSR_STATUS" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("EUSR_ID") %>' />
                    <asp:Button ID="btnEdit" runat="server" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' />
                    <asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("EUSR_ID") %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsFilterArea" runat="server"></div>
</asp:Content>
