<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SamXTransportProvidersForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litSELECTTP" runat="server" />
<asp:Literal ID="litISS_ID" runat="server" />
<asp:DropDownList ID="ddlISS_ID" runat="server" />
<div id="fldISS_ID" runat="server"></div>
<asp:Literal ID="litSTP_ID" runat="server" />
<asp:DropDownList ID="ddlSTP_ID" runat="server" />
<asp:Literal ID="litSAM_SNRSTART" runat="server" />
<asp:TextBox ID="txtSAM_SNRSTART" runat="server" />
<asp:Literal ID="litSAM_SNREND" runat="server" />
<asp:TextBox ID="txtSAM_SNREND" runat="server" />
<asp:Literal ID="litSAM_INTSNR" runat="server" />
<asp:TextBox ID="txtSAM_INTSNR" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Literal ID="litSAM_AVAILABLE" runat="server" />
<asp:CheckBox ID="chkSAM_SELECTALL" runat="server" OnClick="chkSAM_SELECTALL_Click" />
<asp:ListBox ID="lstSAM_AVAILABLE" runat="server" />
<asp:ImageButton ID="btnAssociateAll" runat="server" />
<asp:ImageButton ID="btnAssociateSelected" runat="server" />
<asp:ImageButton ID="btnRemoveSelected" runat="server" />
<asp:ImageButton ID="btnRemoveAll" runat="server" />
<asp:Literal ID="litSAM_LINKED" runat="server" />
<asp:Literal ID="litTP_ID" runat="server" />
<asp:DropDownList ID="ddlTP_ID" runat="server" OnSelectedIndexChanged="ddlTP_ID_SelectedIndexChanged" AutoPostBack="true" />
<asp:ListBox ID="lstSAM_LINKED" runat="server" />
<asp:HiddenField ID="hidAvailable" runat="server" />
<asp:HiddenField ID="hidLinked" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
