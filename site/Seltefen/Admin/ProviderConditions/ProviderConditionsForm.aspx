<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProviderConditionsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:HiddenField ID="hidSoftwareId" runat="server" />
<asp:TextBox ID="txtID" runat="server" Enabled="false" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:TextBox ID="txtPriority" runat="server" />
<%-- The interval type and the type of collection are the SaudeFacil software's: shown when the code fills them. --%>
<asp:Literal ID="litIntervalType" runat="server" Text="Interval type" Visible="false" />
<asp:DropDownList ID="ddlIntervalType" runat="server" Visible="false" />
<asp:Literal ID="litTypeOfCollection" runat="server" Text="Type of collection" Visible="false" />
<asp:DropDownList ID="ddlTypeOfCollection" runat="server" Visible="false" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
