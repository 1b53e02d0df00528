<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.WebContentList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litCod" runat="server" />
<asp:TextBox ID="txtCod" runat="server" />
<asp:Literal ID="litDesc" runat="server" />
<asp:TextBox ID="txtDesc" runat="server" />
<asp:Literal ID="litGroup" runat="server" />
<asp:DropDownList ID="ddlGroup" runat="server" />
<asp:Literal ID="litType" runat="server" />
<asp:DropDownList ID="ddlType" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:Button ID="btnInsertContent" runat="server" OnClick="btnInsertContent_Click" Text="InsertContent" />
<asp:GridView ID="grdWebContent" runat="server" OnRowCommand="grdWebContent_RowCommand" OnRowDataBound="grdWebContent_RowDataBound" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="WC_ID" HeaderText="Code" />
    <asp:BoundField DataField="WC_DESC" HeaderText="Description" />
    <asp:BoundField DataField="WC_STARTDATE" HeaderText="Start" />
    <asp:BoundField DataField="WC_ENDDATE" HeaderText="End" />
    <asp:TemplateField>
      <ItemTemplate>
        <asp:ImageButton ID="imgEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("WC_ID") %>' ImageUrl="~/Images/bt_editar.png" />
        <asp:ImageButton ID="imgDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("WC_ID") %>' ImageUrl="~/Images/bt_excluir.png" />
      </ItemTemplate>
    </asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
