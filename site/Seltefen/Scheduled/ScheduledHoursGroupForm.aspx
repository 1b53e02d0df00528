<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ScheduledHoursGroupForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidShogId" runat="server" />
    <asp:Literal ID="litShogDesc" runat="server" />
    <asp:TextBox ID="txtShogDesc" runat="server" />
    <div id="pShogDesc" runat="server"></div>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:Button ID="btnUpate" runat="server" />
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
    <asp:GridView ID="grdScheduledHoursGroup" runat="server" AutoGenerateColumns="true" OnRowCommand="grdScheduledHoursGroup_RowCommand" OnRowDataBound="grdScheduledHoursGroup_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:ImageButton ID="imbDelete" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsFilterArea" runat="server"></div>
</asp:Content>
