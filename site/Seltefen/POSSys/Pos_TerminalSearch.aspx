<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_TerminalSearch" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:TextBox ID="txtCode" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
    <asp:GridView ID="grdTerminalSearch" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdTerminalSearch_DataBound">
      <Columns>
        <asp:TemplateField>
          <HeaderTemplate><asp:CheckBox ID="chkSelectAll" runat="server" /></HeaderTemplate>
          <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="PD_CODE" HeaderText="Terminal" />
        <asp:BoundField DataField="PD_DESC" HeaderText="Description" />
      </Columns>
    </asp:GridView>
    <asp:Button ID="btnSelect" runat="server" Text="Select" OnClick="btnSelect_Click" />
</asp:Content>
