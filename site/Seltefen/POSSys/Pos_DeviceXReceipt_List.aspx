<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DeviceXReceipt_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnInsertReceipt" runat="server" Text="Insert" OnClick="btnInsertReceipt_Click" />
    <fieldset id="fdsFilterArea" runat="server">
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    </fieldset>
    <asp:GridView ID="grdPos_DeviceXReceipt" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_DeviceXReceipt_RowCommand" OnRowDataBound="grdPos_DeviceXReceipt_RowDataBound">
      <Columns>
        <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PR_CODE") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="PR_CODE" HeaderText="Receipt" />
        <asp:BoundField DataField="PR_DESC" HeaderText="Description" />
        <asp:BoundField DataField="PDR_STATUS" HeaderText="Status" />
        <asp:ButtonField CommandName="Edit" Text="Edit" />
        <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PR_CODE") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao" runat="server" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
