<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ScheduledHoursList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litScheduledHoursGroup" runat="server" />
    <asp:DropDownList ID="ddlScheduledHoursGroup" runat="server"></asp:DropDownList>
    <asp:Literal ID="litHours" runat="server" />
    <asp:TextBox ID="txtHours" runat="server" />
    <asp:TextBox ID="TextBox1" runat="server" />
    <asp:Literal ID="litMaxQtde" runat="server" />
    <asp:TextBox ID="txtMaxQtde" runat="server" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:GridView ID="grdScheduledHours" runat="server" AutoGenerateColumns="true" OnRowCommand="grdScheduledHours_RowCommand" OnRowDataBound="grdScheduledHours_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:ImageButton ID="imbDelete" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsFilterArea" runat="server"></div>
</asp:Content>
