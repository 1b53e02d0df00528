<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ImagesList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litID" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litImageType" runat="server" />
<asp:DropDownList ID="ddlImageType" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
</fieldset>
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:GridView ID="grdImages" runat="server" AutoGenerateColumns="false" OnRowCommand="grdImages_RowCommand" OnRowDataBound="grdImages_RowDataBound">
  <Columns>
    <asp:BoundField DataField="IMGMT_ID" HeaderText="Code" />
    <asp:BoundField DataField="IMGMT_DESC" HeaderText="Description" />
    <asp:BoundField DataField="IMGT_DESC" HeaderText="Type" />
    <asp:TemplateField>
      <ItemTemplate>
        <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("IMGMT_ID") %>' />
        <asp:HiddenField ID="hidStatus" runat="server" Value='<%# Eval("IMGMT_STATUS") %>' />
        <asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DataItemIndex %>' />
      </ItemTemplate>
    </asp:TemplateField>
    <asp:ButtonField CommandName="Edit" Text="Edit" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
