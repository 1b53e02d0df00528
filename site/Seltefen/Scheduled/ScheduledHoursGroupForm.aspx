<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ScheduledHoursGroupForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="fdsFilterArea" runat="server">
    <asp:HiddenField ID="hidShogId" runat="server" />
    <p id="pShogDesc" runat="server"><asp:Literal ID="litShogDesc" runat="server" Text="Description" />
    <asp:TextBox ID="txtShogDesc" runat="server" /></p>
    <asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <asp:Button ID="btnUpate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
    </div>
    <asp:GridView ID="grdScheduledHoursGroup" runat="server" AutoGenerateColumns="false" OnRowCommand="grdScheduledHoursGroup_RowCommand" OnRowDataBound="grdScheduledHoursGroup_RowDataBound">
      <Columns>
        <asp:BoundField DataField="SHOG_ID" HeaderText="Code" />
        <asp:BoundField DataField="SHOG_DESC" HeaderText="Description" />
        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" CommandName="EditRow" CommandArgument='<%# Eval("SHOG_ID") + ";" + Eval("SHOG_DESC") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" AlternateText="Delete" CommandName="DeleteRow" CommandArgument='<%# Eval("SHOG_ID") %>' /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
