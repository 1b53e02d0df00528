<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmExternalFileImportDtList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:TextBox ID="txtEfiFileName" runat="server" />
<asp:TextBox ID="txtEfiType" runat="server" />
<asp:TextBox ID="txtEfiExtCode" runat="server" />
<asp:TextBox ID="txtEfiRegQty" runat="server" />
<asp:TextBox ID="txtEfiRegDate" runat="server" />
<asp:Button ID="btnProcess" runat="server" OnClick="btnProcess_Click" Text="Process" />
<asp:GridView ID="gvExternalFileImportDt" runat="server" OnRowDataBound="gvExternalFileImportDt_RowDataBound" OnRowCommand="gvExternalFileImportDt_RowCommand" AutoGenerateColumns="true" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
