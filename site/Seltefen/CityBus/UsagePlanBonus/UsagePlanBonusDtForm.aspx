<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsagePlanBonusDtForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:HiddenField ID="hidUpbmtId" runat="server" />
Description <asp:TextBox ID="txtDescription" runat="server" />
Reference <asp:DropDownList ID="ddlReferenceType" runat="server" />
Value type <asp:DropDownList ID="ddlReferenceValueType" runat="server" />
From <asp:TextBox ID="txtMinValue" runat="server" />
To <asp:TextBox ID="txtMaxValue" runat="server" />
Return <asp:TextBox ID="txtReturnValue" runat="server" />
Status <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
