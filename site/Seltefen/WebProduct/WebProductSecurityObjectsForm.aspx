<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.WebProductSecurityObjectsForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidSoWpdId" runat="server" />
<asp:HiddenField ID="hidWebProductId" runat="server" />
<asp:Literal ID="litSecurityObject" runat="server" />
<asp:TextBox ID="txtSecurityObject" runat="server" />
<asp:ImageButton ID="imgSecurityObjectSearch" runat="server" />
<asp:HiddenField ID="hidSoObjectId" runat="server" />
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Insert" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<asp:Button ID="btnUpate" runat="server" OnClick="btnUpdate_Click" Text="Update" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" Text="Cancel" />
<asp:GridView ID="grdObject" runat="server" OnRowCommand="grdObject_RowCommand" OnRowDataBound="grdObject_RowDataBound" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="SO_OBJECTID" HeaderText="Object" />
    <asp:BoundField DataField="SO_DESC" HeaderText="Description" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbEdit" runat="server" CommandName="EditRow" CommandArgument='<%# Eval("SOWPD_ID") + ";" + Eval("SO_OBJECTID") + ";" + Eval("SO_DESC") %>' ImageUrl="~/Images/bt_editar.png" /><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("SOWPD_ID") %>' ImageUrl="~/Images/bt_excluir.png" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
