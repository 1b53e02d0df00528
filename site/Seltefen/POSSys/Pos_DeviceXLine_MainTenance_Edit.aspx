<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DeviceXLine_MainTenance_Edit" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <fieldset id="fdsMainForm" runat="server">
    <asp:Literal ID="litTerminalSelected" runat="server" />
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
    <asp:Button ID="btnUpdate" runat="server" Text="Save" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    </fieldset>
</asp:Content>
