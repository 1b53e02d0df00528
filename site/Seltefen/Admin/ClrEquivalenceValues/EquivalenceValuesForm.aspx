<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.EquivalenceValuesForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Label ID="lblDescription_Rqd" runat="server" />
<asp:Literal ID="litGroup" runat="server" />
<asp:DropDownList ID="ddlGroup" runat="server" />
<asp:Label ID="lblGroup_Rqd" runat="server" />
<asp:Literal ID="litDate" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:Label ID="lblStartDate_Rqd" runat="server" />
<asp:Literal ID="litPercentage" runat="server" />
<asp:TextBox ID="txtPercentage" runat="server" />
<asp:Label ID="lblPercSymbol" runat="server" />
<asp:Label ID="lblPercentage_Rqd" runat="server" />
<div id="divStatus" runat="server">
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Label ID="lblStatus_Rqd" runat="server" />
</div>
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
