<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.WebProductTaxForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidWpdtId" runat="server" />
<asp:HiddenField ID="hidWebProductId" runat="server" />
<asp:Literal ID="litMinValue" runat="server" />
<asp:TextBox ID="txtMinValue" runat="server" />
<div id="pMinValue" runat="server"></div>
<asp:Literal ID="litMaxValue" runat="server" />
<asp:TextBox ID="txtMaxValue" runat="server" />
<div id="pMaxValue" runat="server"></div>
<asp:Literal ID="litTaxType" runat="server" />
<asp:DropDownList ID="ddlTaxType" runat="server" />
<div id="pTaxType" runat="server"></div>
<asp:Literal ID="litTaxValue" runat="server" />
<asp:TextBox ID="txtTaxValue" runat="server" />
<div id="pTaxValue" runat="server"></div>
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Insert" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<asp:Button ID="btnUpate" runat="server" OnClick="btnUpdate_Click" Text="Update" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" Text="Cancel" />
<asp:GridView ID="grdWebProductTax" runat="server" OnRowCommand="grdWebProductTax_RowCommand" OnRowDataBound="grdWebProductTax_RowDataBound" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="WPDT_MINVALUE" HeaderText="Minimum" />
    <asp:BoundField DataField="WPDT_MAXVALUE" HeaderText="Maximum" />
    <asp:BoundField DataField="WPDT_ADMINTAX" HeaderText="Fee" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbEdit" runat="server" CommandName="EditRow" CommandArgument='<%# Eval("WPDT_ID") + ";" + Eval("WPDTT_ID") + ";" + Eval("WPDT_MINVALUE") + ";" + Eval("WPDT_MAXVALUE") + ";" + Eval("WPDT_ADMINTAX") %>' ImageUrl="~/Images/bt_editar.png" /><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("WPDT_ID") %>' ImageUrl="~/Images/bt_excluir.png" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
