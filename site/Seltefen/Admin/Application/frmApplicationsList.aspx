<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmApplicationsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="bntInsert" runat="server" Text="Insert" OnClick="bntInsert_Click" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litApp" runat="server" Text="Application" />
<asp:TextBox ID="txtApp" runat="server" />
<asp:Literal ID="litIssuer" runat="server" Text="Issuer" />
<asp:DropDownList ID="ddlIssuer" runat="server" />
<asp:Literal ID="litDescShort" runat="server" Text="Short description" />
<asp:TextBox ID="txtDescShort" runat="server" />
<asp:Literal ID="litDescLong" runat="server" Text="Description" />
<asp:TextBox ID="txtDescLong" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</fieldset>
<%-- Edit reads the application (cell 0) and its issuer (cell 1). --%>
<asp:GridView ID="grdApplications" runat="server" AutoGenerateColumns="false" OnRowCommand="grdApplications_RowCommand">
  <Columns>
    <asp:BoundField DataField="APP_ID" HeaderText="Application" />
    <asp:BoundField DataField="ISS_ID" HeaderText="Issuer" />
    <asp:BoundField DataField="APP_DESCSHORT" HeaderText="Short description" />
    <asp:BoundField DataField="APP_DESCLONG" HeaderText="Description" />
    <asp:BoundField DataField="APP_STATUS" HeaderText="Status" />
    <asp:ButtonField CommandName="Edit" Text="Edit" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
