<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_LocationsXProducts" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:DropDownList ID="ddlLocation" runat="server" />
<asp:Button ID="btnInsertLocation" runat="server" Text="Insert" OnClick="btnInsert_Click" />
</fieldset>
<asp:GridView ID="grdPos_LocationsXProducts" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_LocationsXProducts_RowCommand" OnRowDataBound="grdPos_LocationsXProducts_RowDataBound">
  <Columns>
    <asp:BoundField DataField="PL_CODE" HeaderText="Code" />
    <asp:BoundField DataField="PL_SHORTDESC" HeaderText="Location" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PL_CODE") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
