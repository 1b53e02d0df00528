<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.TransportProviderStoreList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="fdsFilterArea" runat="server">
    <asp:Literal ID="litDescription" runat="server" Text="Description" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litTransportProvider" runat="server" Text="Transport provider" />
    <asp:DropDownList ID="ddlTransportProvider" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    </div>
    <asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
    <asp:GridView ID="grdTranspProviderStore" runat="server" AutoGenerateColumns="false" OnRowCommand="grdTranspProviderStore_RowCommand" OnRowDataBound="grdTranspProviderStore_RowDataBound">
      <Columns>
        <asp:BoundField DataField="TPS_ID" HeaderText="Code" />
        <asp:BoundField DataField="TPS_DESC" HeaderText="Description" />
        <asp:BoundField DataField="TP_ID" HeaderText="Provider" />
        <asp:BoundField DataField="TP_DESC" HeaderText="Provider name" />
        <asp:BoundField DataField="TPS_ADDRESS" HeaderText="Address" />
        <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("TPS_ID") %>' /></ItemTemplate></asp:TemplateField>
        <asp:ButtonField CommandName="Edit" Text="Edit" />
        <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" AlternateText="Delete" CommandName="DeleteRow" CommandArgument='<%# Eval("TPS_ID") %>' /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
