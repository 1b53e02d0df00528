<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.WebProductXPaymentModesForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidWPDPM_ID" runat="server" />
<asp:HiddenField ID="hidWPD_ID" runat="server" />
<asp:Literal ID="litPaymentMode" runat="server" />
<asp:DropDownList ID="ddlPaymentMode" runat="server" />
<asp:Literal ID="litMinValue" runat="server" />
<asp:TextBox ID="txtMinValue" runat="server" />
<asp:Literal ID="litMaxValue" runat="server" />
<asp:TextBox ID="txtMaxValue" runat="server" />
<asp:Literal ID="litMaxQuantity" runat="server" />
<asp:TextBox ID="txtMaxQuantity" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" Text="Cancel" />
<asp:GridView ID="grdPaymentModes" runat="server" OnRowCommand="grdPaymentModes_RowCommand" OnRowDataBound="grdPaymentModes_RowDataBound" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="PM_CODE" HeaderText="Payment mode" />
    <asp:BoundField DataField="WPDPM_MINVALUE" HeaderText="Minimum" />
    <asp:BoundField DataField="WPDPM_MAXVALUE" HeaderText="Maximum" />
    <asp:BoundField DataField="WPDPM_MAXTIMES" HeaderText="Times" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imgEdit" runat="server" CommandName="EditRow" CommandArgument='<%# Eval("WPDPM_ID") + ";" + Eval("PM_CODE") + ";" + Eval("WPDPM_MINVALUE") + ";" + Eval("WPDPM_MAXVALUE") + ";" + Eval("WPDPM_MAXTIMES") %>' ImageUrl="~/Images/bt_editar.png" /><asp:ImageButton ID="imgDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("WPDPM_ID") + ";" + Eval("WPDPM_STATUS") %>' ImageUrl="~/Images/bt_excluir.png" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsMainFieldSet" runat="server"></fieldset>
</asp:Content>
