<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SamValidityForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litCONFIRMSTATUSCHANGEINACTIVE" runat="server" />
<asp:Literal ID="litCONFIRMSTATUSCHANGEACTIVE" runat="server" />
<asp:Literal ID="litMISSINGDATA" runat="server" />
<asp:Literal ID="litNEGATIVEDATA" runat="server" />
<asp:Literal ID="litWARNINGXVALIDITY" runat="server" />
<asp:Literal ID="litSVP_FINALDATE" runat="server" />
<asp:Literal ID="litSVP_STARTDATE" runat="server" />
<asp:TextBox ID="txtSVP_STARTDATE" runat="server" />
<asp:Literal ID="litSVP_QTYDAYSVALIDITY" runat="server" />
<asp:TextBox ID="txtSVP_QTYDAYSVALIDITY" runat="server" />
<asp:Literal ID="litSVP_QTYDAYSWARNING" runat="server" />
<asp:TextBox ID="txtSVP_QTYDAYSWARNING" runat="server" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" />
<asp:Button ID="btnBack" runat="server" Text="Back" />
<asp:GridView ID="grdSamValidityParameter" runat="server" AutoGenerateColumns="true" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
