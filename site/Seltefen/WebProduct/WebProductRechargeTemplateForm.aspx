<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.WebProductRechargeTemplateForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidWpdrtSeqNbr" runat="server" />
<asp:HiddenField ID="hidWebProductId" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litPriority" runat="server" />
<asp:TextBox ID="txtPriority" runat="server" />
<asp:Literal ID="litValue" runat="server" />
<asp:TextBox ID="txtValue" runat="server" />
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="Insert" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<asp:Button ID="btnUpate" runat="server" OnClick="btnUpdate_Click" Text="Update" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" Text="Cancel" />
<asp:GridView ID="grdTemplate" runat="server" OnRowCommand="grdTemplate_RowCommand" OnRowDataBound="grdTemplate_RowDataBound" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="WPDRT_DESC" HeaderText="Description" />
    <asp:BoundField DataField="WPDRT_PRIORITY" HeaderText="Priority" />
    <asp:BoundField DataField="WPDRT_VALUE" HeaderText="Value" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbEdit" runat="server" CommandName="EditRow" CommandArgument='<%# Eval("WPDRT_SEQNBR") + ";" + Eval("WPDRT_DESC") + ";" + Eval("WPDRT_PRIORITY") + ";" + Eval("WPDRT_VALUE") %>' ImageUrl="~/Images/bt_editar.png" /><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("WPDRT_SEQNBR") %>' ImageUrl="~/Images/bt_excluir.png" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
