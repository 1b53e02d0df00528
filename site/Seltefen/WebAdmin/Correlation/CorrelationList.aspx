<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.CorrelationList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
<asp:DropDownList ID="ddlIssuer" runat="server" />
<asp:DropDownList ID="ddlApplication" runat="server" />
<asp:DropDownList ID="ddlRelatedIssuer" runat="server" />
<asp:DropDownList ID="ddlRelatedApplication" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:HiddenField ID="hidCPRCID" runat="server" />
<asp:Button ID="btnList" runat="server" Text="List" OnClick="btnList_Click" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
</fieldset>
<%-- The row commands start with Edit / Deactivate and carry the correlation's id. --%>
<asp:GridView ID="ctList" runat="server" AutoGenerateColumns="false" OnRowCommand="ctList_RowCommand" OnRowDataBound="ctList_RowDataBound">
  <Columns>
    <asp:BoundField DataField="CPRC_ID" HeaderText="Id" />
    <asp:BoundField DataField="ISS_ID" HeaderText="Issuer" />
    <asp:BoundField DataField="APP_ID_ISS" HeaderText="Application" />
    <asp:BoundField DataField="ISS_ID_RELATED" HeaderText="Related issuer" />
    <asp:BoundField DataField="APP_ID_RELATED" HeaderText="Related application" />
    <asp:BoundField DataField="CPRC_PERCENTDEBIT" HeaderText="Debit" />
    <asp:BoundField DataField="CPRC_PERCENTRECORD" HeaderText="Record" />
    <asp:BoundField DataField="CPRC_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:ImageButton ID="imbEdit" runat="server" ToolTip="Edit" CommandName="EditCorrelation" CommandArgument='<%# Eval("CPRC_ID") %>' />
      <asp:ImageButton ID="imbDeactivate" runat="server" ToolTip="Deactivate" CommandName="Deactivate" CommandArgument='<%# Eval("CPRC_ID") %>' />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
