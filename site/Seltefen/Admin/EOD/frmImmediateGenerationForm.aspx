<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmImmediateGenerationForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litType" runat="server" />
<asp:DropDownList ID="ddlType" runat="server" OnSelectedIndexChanged="ddlType_SelectedIndexChanged" AutoPostBack="true" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litSync" runat="server" />
<asp:TextBox ID="txtSync" runat="server" />
<asp:Literal ID="litValDate" runat="server" />
<asp:TextBox ID="txtValDate" runat="server" />
<div id="divValDate" runat="server"></div>
<asp:Literal ID="litProviders" runat="server" />
<asp:Literal ID="litAvailable" runat="server" />
<asp:Literal ID="litSelected" runat="server" />
<asp:ListBox ID="lstAvailable" runat="server" />
<input type="button" id="btnInsOne" runat="server" OnClick="btnInsOne_Click" />
<input type="button" id="btnInsAll" runat="server" OnClick="btnInsAll_Click" />
<input type="button" id="btnRemoveOne" runat="server" OnClick="btnRemoveOne_Click" />
<input type="button" id="btnRemoveAll" runat="server" OnClick="btnRemoveAll_Click" />
<asp:ListBox ID="lstSelected" runat="server" />
<tr id="GridTR" runat="server"></tr>
<asp:Literal ID="litObs" runat="server" />
<asp:TextBox ID="txtObs" runat="server" />
<asp:Button ID="btnStart" runat="server" OnClick="btnStart_Click" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
<asp:HiddenField ID="hidRowEditId" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
