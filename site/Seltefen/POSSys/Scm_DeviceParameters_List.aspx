<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Scm_DeviceParameters_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsertParameter" runat="server" Text="Insert parameter" OnClick="btnInsertParameter_Click" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:GridView ID="grdScm_DeviceParameters" runat="server" AutoGenerateColumns="false" OnRowCommand="grdScm_DeviceParameters_RowCommand" OnRowDataBound="grdScm_DeviceParameters_RowDataBound">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("SDP_CODE") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="SDP_CODE" HeaderText="Code" />
    <asp:BoundField DataField="SDP_DATATYPE" HeaderText="Data type" />
    <asp:BoundField DataField="SDP_VALUE" HeaderText="Value" />
    <asp:BoundField DataField="SDP_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
