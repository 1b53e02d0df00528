<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.PosOperatorGroupsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
    <fieldset>
    <asp:TextBox ID="txtID" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
    </fieldset>
    <asp:GridView ID="grdPosOperatorGroup" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPosOperatorGroup_RowCommand" OnRowDataBound="grdPosOperatorGroup_RowDataBound">
      <Columns>
        <asp:BoundField DataField="POG_ID" HeaderText="Code" />
        <asp:BoundField DataField="POG_DESC" HeaderText="Description" />
        <asp:HyperLinkField Text="Edit" DataNavigateUrlFields="POG_ID" DataNavigateUrlFormatString="PosOperatorGroupsForm.aspx?RowEditId={0}" />
        <asp:HyperLinkField Text="Functions" DataNavigateUrlFields="POG_ID" DataNavigateUrlFormatString="PosOperatorGroupsXFunctionsForm.aspx?POG_ID={0}" />
        <asp:HyperLinkField Text="Operators" DataNavigateUrlFields="POG_ID" DataNavigateUrlFormatString="PosOperatorGroupsXOperatorsForm.aspx?POG_ID={0}" />
        <asp:TemplateField>
          <ItemTemplate>
            <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("POG_ID") %>' />
            <asp:HiddenField ID="hidStatus" runat="server" Value='<%# Eval("POG_STATUS") %>' />
            <asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DataItemIndex %>' />
          </ItemTemplate>
        </asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
