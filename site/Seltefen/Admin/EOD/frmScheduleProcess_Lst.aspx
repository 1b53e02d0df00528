<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmScheduleProcess_Lst" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
<asp:Button ID="btnImmediate" runat="server" OnClick="btnImmediate_Click" />
<asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
<asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
<asp:DropDownList ID="ddlExecutionType" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:DropDownList ID="ddlType" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" OnRowCommand="gvList_RowCommand" OnRowDataBound="gvList_RowDataBound"><Columns><asp:BoundField DataField="SCH_ID" /><asp:BoundField DataField="SCHPRC_DESC" /><asp:BoundField DataField="SCHT_DESC" /><asp:BoundField DataField="SCH_SCHEDULETIME" /><asp:BoundField DataField="SCH_SYNCSTATUS" /><asp:BoundField DataField="SCH_STATUS" /><asp:ButtonField CommandName="Edit" Text="Edit" /><asp:BoundField DataField="SCHT_ID" /></Columns></asp:GridView>
<asp:Literal ID="litExecutionType" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:Literal ID="litType" runat="server" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
