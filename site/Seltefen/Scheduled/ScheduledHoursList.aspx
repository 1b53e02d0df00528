<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ScheduledHoursList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="fdsFilterArea" runat="server">
    <asp:Literal ID="litScheduledHoursGroup" runat="server" Text="Hours group" />
    <asp:DropDownList ID="ddlScheduledHoursGroup" runat="server"></asp:DropDownList>
    <asp:Literal ID="litHours" runat="server" Text="Hour" />
    <asp:TextBox ID="txtHours" runat="server" />
    <asp:TextBox ID="TextBox1" runat="server" />
    <asp:Literal ID="litMaxQtde" runat="server" Text="Maximum quantity" />
    <asp:TextBox ID="txtMaxQtde" runat="server" />
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    </div>
    <asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
    <asp:GridView ID="grdScheduledHours" runat="server" AutoGenerateColumns="false" OnRowCommand="grdScheduledHours_RowCommand" OnRowDataBound="grdScheduledHours_RowDataBound">
      <Columns>
        <asp:BoundField DataField="SHOG_DESC" HeaderText="Hours group" />
        <asp:BoundField DataField="SHO_HOUR" HeaderText="Hour" />
        <asp:BoundField DataField="SHO_QTYMAX" HeaderText="Maximum quantity" />
        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" CommandName="Edit" CommandArgument='<%# Eval("SHO_ID") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkAction" runat="server" Text="Actions" CommandName="Action" CommandArgument='<%# Eval("SHO_ID") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" AlternateText="Delete" CommandName="DeleteRow" CommandArgument='<%# Eval("SHO_ID") %>' /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
