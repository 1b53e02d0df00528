<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmScheduleProcess_Lst" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litType" runat="server" Text="Process" /> <asp:DropDownList ID="ddlType" runat="server" />
<asp:Literal ID="litExecutionType" runat="server" Text="Execution" /> <asp:DropDownList ID="ddlExecutionType" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
<asp:Button ID="btnInsert" runat="server" Text="Schedule" OnClick="btnInsert_Click" />
<asp:Button ID="btnImmediate" runat="server" Text="Immediate generation" OnClick="btnImmediate_Click" />
</fieldset>
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" OnRowCommand="gvList_RowCommand" OnRowDataBound="gvList_RowDataBound">
<Columns>
<asp:BoundField DataField="SCH_ID" HeaderText="Code" />
<asp:BoundField DataField="SCHPRC_DESC" HeaderText="Process" />
<asp:BoundField DataField="SCHT_DESC" HeaderText="Execution" />
<asp:BoundField DataField="SCH_SCHEDULETIME" HeaderText="Time" />
<asp:BoundField DataField="SCH_SYNCSTATUS" HeaderText="Synchronization" />
<asp:BoundField DataField="SCH_STATUS" HeaderText="Status" />
<asp:ButtonField CommandName="Edit" Text="Edit" />
<asp:BoundField DataField="SCHT_ID" />
</Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
