<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.QuoteLimitUseList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidSF_ID" runat="server" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litApplication" runat="server" Text="Application" /> <asp:DropDownList ID="ddlApplication" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litMonth" runat="server" Text="Start month" /> <asp:DropDownList ID="ddlMonths" runat="server" />
<asp:Literal ID="litQuoteType" runat="server" Text="Quota type" /> <asp:DropDownList ID="ddlQuoteType" runat="server" />
<asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
</fieldset>
<asp:GridView ID="grdList" runat="server" AutoGenerateColumns="false" OnRowCommand="grdList_RowCommand" OnRowDataBound="grdList_RowDataBound">
  <Columns>
    <asp:BoundField DataField="AAURM_ID" HeaderText="Id" />
    <asp:BoundField DataField="APP_DESCSHORT" HeaderText="Application" />
    <asp:BoundField DataField="DATAINICIO" HeaderText="Start" />
    <asp:BoundField DataField="DATAFIM" HeaderText="End" />
    <asp:BoundField DataField="TIPOCOTADIARIO" HeaderText="Daily quota" />
    <asp:BoundField DataField="TIPOCOTAMENSAL" HeaderText="Monthly quota" />
    <asp:BoundField DataField="AAURM_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:LinkButton ID="lnkEdit" runat="server" CommandName="EditStatus" CommandArgument='<%# Container.DataItemIndex %>' Text="Edit" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
