<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmUserExportList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:TextBox ID="txtUsrebFileName" runat="server" />
<asp:TextBox ID="txtUsrebExtCode" runat="server" />
<asp:TextBox ID="txtUsrebRegQty" runat="server" />
<asp:TextBox ID="txtUsrebRegDate" runat="server" />
<asp:GridView ID="gvUserExport" runat="server" OnRowDataBound="gvUserExport_RowDataBound" OnRowCommand="gvUserExport_RowCommand" AutoGenerateColumns="true" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:HiddenField ID="hidRowReadId" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
