<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_Locations_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
    <fieldset>
    <asp:TextBox ID="txtID" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:TextBox ID="txtType" runat="server" />
    <asp:TextBox ID="txtLongDescription" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    </fieldset>
    <asp:GridView ID="grdPos_Locations" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_Locations_RowCommand" OnRowDataBound="grdPos_Locations_RowDataBound">
      <Columns>
        <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PL_CODE") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="PL_CODE" HeaderText="Code" />
        <asp:BoundField DataField="PL_SHORTDESC" HeaderText="Description" />
        <asp:BoundField DataField="PL_TYPE" HeaderText="Type" />
        <asp:BoundField DataField="PL_STATUS" HeaderText="Status" />
        <asp:ButtonField CommandName="Edit" Text="Edit" />
        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PL_CODE") %>' Text="Delete" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
