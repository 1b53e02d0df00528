<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ValidatorSysList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litID" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litIssuer" runat="server" />
<asp:DropDownList ID="ddlIssuer" runat="server" />
<asp:Literal ID="litKeyType" runat="server" />
<asp:DropDownList ID="ddlKeyType" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
</fieldset>
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:GridView ID="grdValidatorSys" runat="server" AutoGenerateColumns="false" OnRowCommand="grdValidatorSys_RowCommand" OnRowDataBound="grdValidatorSys_RowDataBound">
  <Columns>
    <asp:BoundField DataField="VST_ID" HeaderText="Code" />
    <asp:BoundField DataField="VST_DESC" HeaderText="Description" />
    <asp:BoundField DataField="ISS_ID" HeaderText="Issuer" />
    <asp:BoundField DataField="VST_SECTYPE" HeaderText="Security type" />
    <asp:BoundField DataField="KT_CODE" HeaderText="Key type" />
    <asp:BoundField DataField="VST_PRIORITY" HeaderText="Priority" />
    <asp:TemplateField>
      <ItemTemplate>
        <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("VST_ID") %>' />
        <asp:HiddenField ID="hidStatus" runat="server" Value='<%# Eval("VST_STATUS") %>' />
        <asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DataItemIndex %>' />
      </ItemTemplate>
    </asp:TemplateField>
    <asp:ButtonField CommandName="Edit" Text="Edit" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
