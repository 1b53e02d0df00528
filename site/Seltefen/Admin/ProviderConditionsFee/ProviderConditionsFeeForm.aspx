<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderConditionsFeeForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:HiddenField ID="hidPrvCondInterType" runat="server" />
<asp:DropDownList ID="dllModality" runat="server" />
<asp:TextBox ID="txtExternalID" runat="server" />
<asp:TextBox ID="txtCardNumber1" runat="server" />
<asp:TextBox ID="txtCardNumber2" runat="server" />
<asp:TextBox ID="txtPercentageRequest" runat="server" />
<asp:TextBox ID="txtAdministrativeFee" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
