<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_PaymentModes_Form" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsMainForm" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="litID" runat="server" />
<asp:TextBox ID="txtID" runat="server" ReadOnly="true" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litShortDescription" runat="server" />
<asp:TextBox ID="txtShortDescription" runat="server" />
<asp:Literal ID="litLongDescription" runat="server" />
<asp:TextBox ID="txtLongDescription" runat="server" />
<asp:TextBox ID="txtPPM_OPENDRAWER" runat="server" />
<asp:TextBox ID="txtPPM_CALCCHANGE" runat="server" />
<asp:TextBox ID="txtPPM_VALIDTOTAL" runat="server" />
<asp:TextBox ID="txtPPM_NEEDCONFIRMATION" runat="server" />
<asp:TextBox ID="txtPDPM_AMNTMIN" runat="server" />
<asp:TextBox ID="txtPDPM_AMNTMAX" runat="server" />
<asp:TextBox ID="txtPDPM_CERTIFICATE" runat="server" />
</fieldset>
<asp:Panel ID="pnlDevices" runat="server">
<div id="divDevices" runat="server">
<asp:ListBox ID="lstDevices" runat="server" />
<asp:ImageButton ID="btnInsertSelected" runat="server" AlternateText="&gt;" OnClick="btnInsertSelected_Click" />
<asp:ImageButton ID="btnInsertAll" runat="server" AlternateText="&gt;&gt;" OnClick="btnInsertAll_Click" />
<asp:ImageButton ID="btnRemoveAll" runat="server" AlternateText="&lt;&lt;" OnClick="btnRemoveAll_Click" />
<asp:ImageButton ID="btnRemoveSelected" runat="server" AlternateText="&lt;" OnClick="btnRemoveSelected_Click" />
<asp:ListBox ID="lstDevicesSelected" runat="server" />
</div>
</asp:Panel>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
