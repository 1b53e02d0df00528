<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.WebProductForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<div id="pDescription" runat="server"></div>
<asp:Literal ID="litShortDescription" runat="server" />
<asp:TextBox ID="txtShortDescription" runat="server" />
<div id="pShortDescription" runat="server"></div>
<asp:Literal ID="litApplication" runat="server" />
<asp:DropDownList ID="ddlApplication" runat="server" />
<div id="pApplication" runat="server"></div>
<asp:Literal ID="litCardDesign" runat="server" />
<asp:DropDownList ID="ddlCardDesign" runat="server" />
<div id="pCardDesign" runat="server"></div>
<asp:Literal ID="litUserType" runat="server" />
<asp:DropDownList ID="ddlUserType" runat="server" OnSelectedIndexChanged="ddlUserType_SelectedIndexChanged" AutoPostBack="true" />
<div id="pUserType" runat="server"></div>
<asp:Literal ID="litCardTemplate" runat="server" />
<asp:DropDownList ID="ddlCardTemplate" runat="server" />
<div id="pCardTemplate" runat="server"></div>
<asp:Literal ID="litProvider" runat="server" />
<asp:TextBox ID="txtProvider" runat="server" />
<asp:ImageButton ID="imgProviderSearch" runat="server" />
<asp:HiddenField ID="hidProviderId" runat="server" />
<asp:HiddenField ID="hiddenTxtProvider" runat="server" />
<asp:Literal ID="litSkin" runat="server" />
<asp:DropDownList ID="ddlSkin" runat="server" />
<div id="pSkin" runat="server"></div>
<asp:Literal ID="litMinFirstSellValue" runat="server" />
<asp:TextBox ID="txtMinFirstSellValue" runat="server" />
<div id="pMinFirstSellValue" runat="server"></div>
<asp:Literal ID="litMinSellValue" runat="server" />
<asp:TextBox ID="txtMinSellValue" runat="server" />
<div id="pMinSellValue" runat="server"></div>
<asp:Literal ID="litMaxSellValue" runat="server" />
<asp:TextBox ID="txtMaxSellValue" runat="server" />
<div id="pMaxSellValue" runat="server"></div>
<asp:Literal ID="litCardValue" runat="server" />
<asp:TextBox ID="txtCardValue" runat="server" />
<div id="pCardValue" runat="server"></div>
<asp:Literal ID="litSecondCardValue" runat="server" />
<asp:TextBox ID="txtSecondCardValue" runat="server" />
<div id="pSecondCardValue" runat="server"></div>
<asp:Literal ID="litUrlLogin" runat="server" />
<asp:TextBox ID="txtUrlLogin" runat="server" />
<div id="pUrlLogin" runat="server"></div>
<asp:Button ID="btnConditions" runat="server" OnClick="lnkConditions_Click" Text="Conditions" />
<asp:Button ID="btnRechargeTemplate" runat="server" OnClick="lnkRechargeTemplate_Click" Text="RechargeTemplate" />
<asp:Button ID="btnSecurity" runat="server" OnClick="lnkSecurity_Click" Text="Security" />
<asp:Button ID="btnAdminTax" runat="server" OnClick="lnkAdminTax_Click" Text="AdminTax" />
<asp:Button ID="btnPaymentModes" runat="server" OnClick="btnPaymentModes_Click" Text="PaymentModes" />
<div id="pLinks" runat="server"></div>
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<asp:HiddenField ID="hidRowEditId" runat="server" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
