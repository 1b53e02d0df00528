<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.CreditGroupsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidRowId" runat="server" />
<asp:Literal ID="litDesc" runat="server" />
<asp:TextBox ID="txtDesc" runat="server" />
<asp:Label ID="lblDesc_Rqd" runat="server" />
<asp:Literal ID="litClassification" runat="server" />
<asp:DropDownList ID="ddlClassification" runat="server" />
<asp:Label ID="lblClassification_Rqd" runat="server" />
<asp:Literal ID="litBoardingType" runat="server" />
<asp:DropDownList ID="ddlBoardingType" runat="server" />
<asp:Label ID="lblBoardingType_Rqd" runat="server" />
<div id="divStatus" runat="server">
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Label ID="lblStatus_Rqd" runat="server" />
</div>
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
