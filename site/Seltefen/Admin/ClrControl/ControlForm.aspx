<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ControlForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="litPeriod" runat="server" />
<asp:TextBox ID="txtPeriod" runat="server" />
<asp:Label ID="lblPeriod_Rqd" runat="server" />
<asp:Literal ID="litDate" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:Label ID="lblStartDate_Rqd" runat="server" />
<asp:Literal ID="litEndDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:Label ID="lblEndDate_Rqd" runat="server" />
<div id="divStatus" runat="server">
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Label ID="lblStatus_Rqd" runat="server" />
</div>
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
