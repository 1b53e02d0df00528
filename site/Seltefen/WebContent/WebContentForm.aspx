<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.WebContentForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="litCod" runat="server" />
<asp:TextBox ID="txtCod" runat="server" />
<asp:Literal ID="litDesc" runat="server" />
<asp:TextBox ID="txtDesc" runat="server" />
<asp:Literal ID="litInicial" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:Literal ID="litFinal" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:Literal ID="litForm" runat="server" />
<asp:TextBox ID="txtForm" runat="server" />
<asp:Literal ID="litPriorityValue" runat="server" />
<asp:TextBox ID="txtPriorityValue" runat="server" />
<asp:Literal ID="litSoftware" runat="server" />
<asp:DropDownList ID="ddlSoftware" runat="server" />
<asp:Literal ID="litGroup" runat="server" />
<asp:DropDownList ID="ddlGroup" runat="server" />
<asp:Literal ID="litType" runat="server" />
<asp:DropDownList ID="ddlType" runat="server" />
<asp:Literal ID="litAlterTitle" runat="server" />
<asp:Button ID="btnAlterTitle" runat="server" OnClick="btnAlterTitle_Click" Text="AlterTitle" />
<asp:TextBox ID="txtEditTitle" runat="server" />
<asp:Literal ID="litAlterText" runat="server" />
<asp:Button ID="btnAlterText" runat="server" OnClick="btnAlterText_Click" Text="AlterText" />
<asp:TextBox ID="txtEditText" runat="server" TextMode="MultiLine" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
