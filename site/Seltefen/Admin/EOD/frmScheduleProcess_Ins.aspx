<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmScheduleProcess_Ins" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="litType" runat="server" />
<asp:DropDownList ID="ddlType" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litTime" runat="server" />
<asp:TextBox ID="txtTime" runat="server" />
<asp:Literal ID="litSync" runat="server" />
<asp:TextBox ID="txtSync" runat="server" />
<asp:Literal ID="litExecutionType" runat="server" />
<input type="radio" id="rdbExecTypeDaily" runat="server" />
<asp:Literal ID="litExecTypeDaily" runat="server" />
<input type="radio" id="rdbExecTypeEventual" runat="server" />
<asp:Literal ID="litExecTypeEventual" runat="server" />
<input type="radio" id="rdbExecTypeMonthly" runat="server" />
<asp:Literal ID="litExecTypeMonthly" runat="server" />
<input type="radio" id="rdbExecTypeWeekly" runat="server" />
<asp:Literal ID="litExecTypeWeekly" runat="server" />
<asp:Literal ID="litExecEventualDate" runat="server" />
<asp:TextBox ID="txtExecEventualDate" runat="server" />
<asp:Literal ID="litExecMonthlyDays" runat="server" />
<asp:TextBox ID="txtExecMonthlyDays" runat="server" />
<input type="checkbox" id="chkDay1" runat="server" />
<asp:Literal ID="litDay1" runat="server" />
<input type="checkbox" id="chkDay2" runat="server" />
<asp:Literal ID="litDay2" runat="server" />
<input type="checkbox" id="chkDay3" runat="server" />
<asp:Literal ID="litDay3" runat="server" />
<input type="checkbox" id="chkDay4" runat="server" />
<asp:Literal ID="litDay4" runat="server" />
<input type="checkbox" id="chkDay5" runat="server" />
<asp:Literal ID="litDay5" runat="server" />
<input type="checkbox" id="chkDay6" runat="server" />
<asp:Literal ID="litDay6" runat="server" />
<input type="checkbox" id="chkDay7" runat="server" />
<asp:Literal ID="litDay7" runat="server" />
<asp:Literal ID="litObservation" runat="server" />
<asp:TextBox ID="txtObservation" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
