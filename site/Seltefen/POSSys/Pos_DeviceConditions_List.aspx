<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DeviceConditions_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="BntInsertDeviceConditions" runat="server" Text="Insert" OnClick="btnInsert_Click" />
    <asp:Literal ID="lblID" runat="server" />
    <asp:TextBox ID="txtID" runat="server" />
    <asp:Literal ID="lblBin" runat="server" />
    <asp:TextBox ID="txtBin" runat="server" />
    <asp:ImageButton ID="imgbtnBinUp" runat="server" OnClick="imgbtnBinUp_Click" />
    <asp:ImageButton ID="imgbtnBinDown" runat="server" OnClick="imgbtnBinDown_Click" />
    <asp:Literal ID="lblDescription" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litDeviceTypes" runat="server" />
    <asp:DropDownList ID="ddlDeviceType" runat="server"></asp:DropDownList>
    <asp:Literal ID="lblStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    <asp:GridView ID="grdPos_DeviceConditions" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_DeviceConditions_RowCommand" OnRowDataBound="grdPos_DeviceConditions_RowDataBound">
      <Columns>
        <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("DC_ID") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="DC_BINID" HeaderText="Bin" />
        <asp:BoundField DataField="DVT_ID" HeaderText="Device type" />
        <asp:BoundField DataField="DC_DESC" HeaderText="Description" />
        <asp:BoundField DataField="DC_STATUS" HeaderText="Status" />
        <asp:ButtonField CommandName="Edit" Text="Edit" />
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsFilterArea" runat="server"></div>
</asp:Content>
