<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmMonitoringList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litSchedulerId" runat="server" />
<asp:DropDownList ID="ddlScheduler" runat="server" />
<asp:Literal ID="litType" runat="server" />
<asp:DropDownList ID="ddlType" runat="server" />
<asp:Literal ID="litTypeGeneration" runat="server" />
<asp:DropDownList ID="ddlTypeGeneration" runat="server" />
<asp:Literal ID="litStarDate" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:Literal ID="litEndDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litVersion" runat="server" />
<asp:TextBox ID="txtVersion" runat="server" />
<input type="checkbox" id="chkLastVersion" runat="server" />
<asp:Literal ID="litLastVersion" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
<asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
<input type="hidden" id="hidExternalUserId" runat="server" />
<asp:GridView ID="gvExecutedScheduler" runat="server" AutoGenerateColumns="true" OnRowDataBound="gvExecutedScheduler_RowDataBound" OnRowCommand="gvExecutedScheduler_RowCommand" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Panel ID="pnlGrid" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
