<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExportFilesForm" %>
<%@ Register TagPrefix="ucj" TagName="PagingJs" Src="~/Controls/uc_Paginacao_Javascript.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litStartDate" runat="server" Text="Data inicial" /> <asp:TextBox ID="txtStartDate" runat="server" />
<asp:Literal ID="litEndDate" runat="server" Text="Data final" /> <asp:TextBox ID="txtEndDate" runat="server" />
<asp:Literal ID="litCompany" runat="server" Text="Empresa" /> <asp:DropDownList ID="ddlCompany" runat="server" />
<asp:Button ID="btnProcess" runat="server" OnClick="btnProcess_Click" Text="Exportar" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" />
<asp:Label ID="lblError" runat="server" />
<asp:Label ID="lbltext" runat="server" />
</fieldset>
<div id="divListFiles"></div>
<ucj:PagingJs ID="Uc_Paginacao_Javascript1" runat="server" />
<iframe id="ifrListFiles" style="display:none"></iframe>
</asp:Content>
