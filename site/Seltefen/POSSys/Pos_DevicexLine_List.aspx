<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DevicexLine_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <fieldset id="fdsMainForm" runat="server">
    <div id="divInsertLine" runat="server">
        <asp:DropDownList ID="ddlLines" runat="server"></asp:DropDownList>
        <asp:Button ID="btnInsertLine" runat="server" Text="Insert" OnClick="btnInsertLine_Click" />
    </div>
    <asp:Literal ID="litLine" runat="server" Text="Lines" />
    <asp:GridView ID="grdLine" runat="server" AutoGenerateColumns="false" DataKeyNames="PDLD_ID" OnRowCommand="grdLine_RowCommand">
      <Columns>
        <asp:BoundField DataField="LD_ID" HeaderText="Line" />
        <asp:BoundField DataField="LD_DESC" HeaderText="Description" />
        <asp:BoundField DataField="PD_CODE" HeaderText="Terminal" />
        <asp:ButtonField CommandName="OpenLine" Text="Sections" />
        <asp:ButtonField CommandName="ExcludeLine" Text="Exclude" />
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    </fieldset>
</asp:Content>
