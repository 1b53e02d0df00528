<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmImmediateGenerationForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litType" runat="server" Text="Process" /> <asp:DropDownList ID="ddlType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlType_SelectedIndexChanged" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litSync" runat="server" Text="Synchronization" /> <asp:TextBox ID="txtSync" runat="server" ReadOnly="true" />
<div id="divValDate" runat="server" visible="false"><asp:Literal ID="litValDate" runat="server" Text="Value date" /> <asp:TextBox ID="txtValDate" runat="server" /></div>
<table>
<tr><td colspan="3"><asp:Literal ID="litProviders" runat="server" Text="Operators" /></td></tr>
<tr id="GridTR" runat="server">
<td><asp:Literal ID="litAvailable" runat="server" Text="Available" /><br /><asp:ListBox ID="lstAvailable" runat="server" /></td>
<td>
<input type="button" id="btnInsOne" runat="server" value="&gt;" onserverclick="btnInsOne_Click" /><br />
<input type="button" id="btnInsAll" runat="server" value="&gt;&gt;" onserverclick="btnInsAll_Click" /><br />
<input type="button" id="btnRemoveOne" runat="server" value="&lt;" onserverclick="btnRemoveOne_Click" /><br />
<input type="button" id="btnRemoveAll" runat="server" value="&lt;&lt;" onserverclick="btnRemoveAll_Click" />
</td>
<td><asp:Literal ID="litSelected" runat="server" Text="Selected" /><br /><asp:ListBox ID="lstSelected" runat="server" /></td>
</tr>
</table>
<asp:Literal ID="litObs" runat="server" Text="Observation" /> <asp:TextBox ID="txtObs" runat="server" />
</fieldset>
<asp:Button ID="btnStart" runat="server" Text="Start" OnClick="btnStart_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
