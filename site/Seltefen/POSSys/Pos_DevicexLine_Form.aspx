<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DevicexLine_Form" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <fieldset>
    <asp:TextBox ID="txtTerminal" runat="server" Enabled="false" />
    <asp:ImageButton ID="imgbtnSearchTerminal" runat="server" AlternateText="Search" OnClick="imgbtnSearchTerminal_Click" />
    <asp:ImageButton ID="imgbtnClearTerminal" runat="server" AlternateText="Clear" OnClick="imgbtnClearTerminal_Click" />
    <asp:Button ID="btnPesquisar" runat="server" Text="Search" OnClick="btnPesquisar_Click" />
    </fieldset>
    <asp:Literal ID="litTerminalSelected" runat="server" Text="Terminals" />
    <asp:GridView ID="grdTerminal" runat="server" AutoGenerateColumns="false" OnRowCommand="grdTerminal_RowCommand">
      <Columns>
        <asp:BoundField DataField="PD_CODE" HeaderText="Terminal" />
        <asp:BoundField DataField="PD_DESC" HeaderText="Description" />
        <asp:ButtonField CommandName="Exclude" Text="Exclude" />
      </Columns>
    </asp:GridView>
    <asp:Literal ID="litLine" runat="server" Text="Lines" />
    <asp:GridView ID="grdLine" runat="server" AutoGenerateColumns="false" OnRowCommand="grdLine_RowCommand" OnRowDataBound="grdLine_RowDataBound">
      <Columns>
        <asp:TemplateField>
          <HeaderTemplate><asp:CheckBox ID="chkSelectAll" runat="server" /></HeaderTemplate>
          <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="LD_ID" HeaderText="Line" />
        <asp:BoundField DataField="LD_DESC" HeaderText="Description" />
        <asp:ButtonField CommandName="OpenLine" Text="Sections" />
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnInsert" runat="server" Text="Save" OnClick="btnInsert_Click" />
</asp:Content>
