<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DeviceXDeviceConditions" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <fieldset id="fdsFilterArea" runat="server">
    <asp:DropDownList ID="ddlCondition" runat="server"></asp:DropDownList>
    <asp:Button ID="btnInsertCondition" runat="server" Text="Insert" OnClick="btnInsert_Click" />
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    </fieldset>
    <asp:GridView ID="grdPos_DeviceXDeviceConditions" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_DeviceXDeviceConditions_RowCommand" OnRowDataBound="grdPos_DeviceXDeviceConditions_RowDataBound">
      <Columns>
        <asp:BoundField DataField="DC_ID" HeaderText="Condition" />
        <asp:BoundField DataField="DC_DESC" HeaderText="Description" />
        <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("DC_ID") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao" runat="server" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
