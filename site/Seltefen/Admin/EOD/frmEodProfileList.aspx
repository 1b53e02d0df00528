<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmEodProfileList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Button ID="bntInsert" runat="server" OnClick="bntInsert_Click" />
<asp:Literal ID="litCode" runat="server" />
<asp:TextBox ID="txtCode" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
<asp:Button ID="btnClean" runat="server" OnClick="btnClean_Click" />
<asp:GridView ID="gvProfiles" runat="server" AutoGenerateColumns="true" OnRowCommand="gvProfiles_RowCommand" OnRowDataBound="gvProfiles_RowDataBound"><Columns><asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("EPRF_ID") %>' /> <asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
