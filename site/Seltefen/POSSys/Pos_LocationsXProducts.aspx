<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_LocationsXProducts" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnInsertLocation" runat="server" Text="InsertLocation" />
<asp:DropDownList ID="ddlLocation" runat="server" />
<asp:GridView ID="grdPos_LocationsXProducts" runat="server" AutoGenerateColumns="true" OnRowCommand="grdPos_LocationsXProducts_RowCommand" OnRowDataBound="grdPos_LocationsXProducts_RowDataBound" />
<uc:Paging ID="Wuc_Paginacao" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
</asp:Content>
