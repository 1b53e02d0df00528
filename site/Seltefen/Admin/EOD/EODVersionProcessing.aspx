<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.EODVersionProcessing" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litCONFIRMSTATUSCHANGEALL" runat="server" />
<asp:GridView ID="grdEodVersionProcessing" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdEodVersionProcessing_RowDataBound"><Columns><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkEVI_KEY" runat="server" OnCheckedChanged="chkEVI_KEY_CheckedChanged" AutoPostBack="true" /> <asp:CheckBox ID="chkEVI_KEY_ALL" runat="server" OnCheckedChanged="chkEVI_KEY_ALL_CheckedChanged" AutoPostBack="true" /> <asp:HiddenField ID="hidEVI_ID" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Literal ID="litEVI_GENERALWARNING" runat="server" />
<asp:HiddenField ID="hidEveryVersion" runat="server" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
