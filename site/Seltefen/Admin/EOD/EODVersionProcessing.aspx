<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.EODVersionProcessing" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsMainForm" runat="server">
<asp:Literal ID="litCONFIRMSTATUSCHANGEALL" runat="server" />
<asp:Literal ID="litEVI_GENERALWARNING" runat="server" />
<asp:HiddenField ID="hidEveryVersion" runat="server" />
<asp:GridView ID="grdEodVersionProcessing" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdEodVersionProcessing_RowDataBound">
<Columns>
<asp:TemplateField>
<HeaderTemplate><asp:CheckBox ID="chkEVI_KEY_ALL" runat="server" AutoPostBack="true" OnCheckedChanged="chkEVI_KEY_ALL_CheckedChanged" /> All</HeaderTemplate>
<ItemTemplate><asp:CheckBox ID="chkEVI_KEY" runat="server" AutoPostBack="true" OnCheckedChanged="chkEVI_KEY_CheckedChanged" /><asp:HiddenField ID="hidEVI_ID" runat="server" /></ItemTemplate>
</asp:TemplateField>
<asp:BoundField DataField="EVI_CODE" HeaderText="Code" />
<asp:BoundField DataField="EVI_VERSION" HeaderText="Version" />
<asp:BoundField DataField="EVI_STATUSVERSION" HeaderText="Status" />
<asp:BoundField DataField="EVI_STARTDATE" HeaderText="Start" />
<asp:BoundField DataField="EVI_ENDDATE" HeaderText="End" />
</Columns>
</asp:GridView>
</fieldset>
</asp:Content>
