<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmScheduleProcess_Ins" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:ValidationSummary ID="vs" runat="server" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litType" runat="server" Text="Process" /> <asp:DropDownList ID="ddlType" runat="server" />
<asp:RequiredFieldValidator ID="rdType" runat="server" ControlToValidate="ddlType" ErrorMessage="Process required" Text="*" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litTime" runat="server" Text="Time" /> <asp:TextBox ID="txtTime" runat="server" MaxLength="5" />
<asp:RequiredFieldValidator ID="rqTime" runat="server" ControlToValidate="txtTime" ErrorMessage="Time required" Text="*" />
<asp:Literal ID="litSync" runat="server" Text="Synchronization" /> <asp:TextBox ID="txtSync" runat="server" ReadOnly="true" />
<br /><asp:Literal ID="litExecutionType" runat="server" Text="Execution" />
<input type="radio" id="rdbExecTypeDaily" name="ExecType" runat="server" onclick="rdbExecTypeDaily_Click()" /> <asp:Literal ID="litExecTypeDaily" runat="server" />
<input type="radio" id="rdbExecTypeEventual" name="ExecType" runat="server" onclick="rdbExecTypeEventual_Click()" /> <asp:Literal ID="litExecTypeEventual" runat="server" />
<asp:Literal ID="litExecEventualDate" runat="server" Text="Date" /> <asp:TextBox ID="txtExecEventualDate" runat="server" />
<input type="radio" id="rdbExecTypeMonthly" name="ExecType" runat="server" onclick="rdbExecTypeMonthly_Click()" /> <asp:Literal ID="litExecTypeMonthly" runat="server" />
<asp:Literal ID="litExecMonthlyDays" runat="server" Text="Day" /> <asp:TextBox ID="txtExecMonthlyDays" runat="server" />
<input type="radio" id="rdbExecTypeWeekly" name="ExecType" runat="server" onclick="rdbExecTypeWeekly_Click()" /> <asp:Literal ID="litExecTypeWeekly" runat="server" />
<input type="checkbox" id="chkDay1" runat="server" /> <asp:Literal ID="litDay1" runat="server" />
<input type="checkbox" id="chkDay2" runat="server" /> <asp:Literal ID="litDay2" runat="server" />
<input type="checkbox" id="chkDay3" runat="server" /> <asp:Literal ID="litDay3" runat="server" />
<input type="checkbox" id="chkDay4" runat="server" /> <asp:Literal ID="litDay4" runat="server" />
<input type="checkbox" id="chkDay5" runat="server" /> <asp:Literal ID="litDay5" runat="server" />
<input type="checkbox" id="chkDay6" runat="server" /> <asp:Literal ID="litDay6" runat="server" />
<input type="checkbox" id="chkDay7" runat="server" /> <asp:Literal ID="litDay7" runat="server" />
<br /><asp:Literal ID="litObservation" runat="server" Text="Observation" /> <asp:TextBox ID="txtObservation" runat="server" />
</fieldset>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" CausesValidation="false" />
</asp:Content>
