<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmExternalRecordCardDtList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:TextBox ID="txtErcmFileName" runat="server" />
<asp:TextBox ID="txtErcmExtCode" runat="server" />
<asp:TextBox ID="txtErcmRegQty" runat="server" />
<asp:TextBox ID="txtErcmRegDate" runat="server" />
<asp:GridView ID="gvExternalRecordCardDt" runat="server" OnRowDataBound="gvExternalRecordCardDt_RowDataBound" OnRowCommand="gvExternalRecordCardDt_RowCommand" AutoGenerateColumns="true" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:HiddenField ID="hidRowReadId" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>
