<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmExternalRejectCardList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litDateRejection" runat="server" />
<asp:TextBox ID="txtDateRejection" runat="server" />
<asp:Literal ID="litFileType" runat="server" />
<asp:DropDownList ID="ddlFileType" runat="server" />
<asp:Literal ID="litReason" runat="server" />
<asp:DropDownList ID="ddlReason" runat="server" />
<asp:Literal ID="litLot" runat="server" />
<asp:TextBox ID="txtLot" runat="server" />
<asp:Literal ID="litLotExt" runat="server" />
<asp:TextBox ID="txtLotExt" runat="server" />
<asp:Literal ID="litUsrId" runat="server" />
<asp:TextBox ID="txtUsrId" runat="server" />
<asp:Literal ID="litIssId" runat="server" />
<asp:TextBox ID="txtIssId" runat="server" />
<asp:Literal ID="litCdId" runat="server" />
<asp:TextBox ID="txtCdId" runat="server" />
<asp:Literal ID="litCrdSnr" runat="server" />
<asp:TextBox ID="txtCrdSnr" runat="server" />
<asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" Text="Research" />
<asp:DataGrid ID="dgdExternalRejectCard" runat="server" AutoGenerateColumns="true" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnProcess" runat="server" OnClick="btnProcess_Click" Text="Process" />
<asp:HiddenField ID="hidRowEditId" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
