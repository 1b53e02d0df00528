<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_Device_List" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnInsertPosDevice" runat="server" OnClick="btnInsertPosDevice_Click" />
    <asp:TextBox ID="txtID" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList>
    <asp:TextBox ID="txtScmDeviceID" runat="server" />
    <asp:DropDownList ID="ddlIssuer" runat="server" OnSelectedIndexChanged="ddlIssuer_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:DropDownList ID="ddlSAMType" runat="server" OnSelectedIndexChanged="ddlSAMType_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:DropDownList ID="ddlSAMNumber" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:GridView ID="grdPos_Device" runat="server" OnRowCommand="grdPos_Device_RowCommand1" OnRowDataBound="grdPos_Device_RowDataBound"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsFilterArea" runat="server"></div>
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
