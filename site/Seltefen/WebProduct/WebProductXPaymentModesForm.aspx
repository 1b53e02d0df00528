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
<asp:GridView ID="grdPaymentModes" runat="server" OnRowCommand="grdPaymentModes_RowCommand" OnRowDataBound="grdPaymentModes_RowDataBound" AutoGenerateColumns="true" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsMainFieldSet" runat="server"></fieldset>
</asp:Content>
