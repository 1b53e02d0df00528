<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_Device_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnInsertPosDevice" runat="server" Text="Insert" OnClick="btnInsertPosDevice_Click" />
    <fieldset id="fdsFilterArea" runat="server">
    <asp:TextBox ID="txtID" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList>
    <asp:TextBox ID="txtScmDeviceID" runat="server" />
    <asp:DropDownList ID="ddlIssuer" runat="server" OnSelectedIndexChanged="ddlIssuer_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:DropDownList ID="ddlSAMType" runat="server" OnSelectedIndexChanged="ddlSAMType_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:DropDownList ID="ddlSAMNumber" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    </fieldset>
    <asp:GridView ID="grdPos_Device" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_Device_RowCommand1" OnRowDataBound="grdPos_Device_RowDataBound">
      <Columns>
        <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PD_CODE") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="PD_CODE" HeaderText="Code" />
        <asp:BoundField DataField="PD_DESC" HeaderText="Description" />
        <asp:BoundField DataField="SD_ID" HeaderText="SCM device" />
        <asp:BoundField DataField="PD_STATUS" HeaderText="Status" />
        <asp:ButtonField CommandName="Edit" Text="Edit" />
        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PD_CODE") %>' Text="Delete" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
