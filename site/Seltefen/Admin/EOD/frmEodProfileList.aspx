<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmEodProfileList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset id="fdsFilterArea" runat="server">
<asp:Literal ID="litCode" runat="server" Text="Code" /> <asp:TextBox ID="txtCode" runat="server" />
<asp:Literal ID="litDescription" runat="server" Text="Description" /> <asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litStatus" runat="server" Text="Status" /> <asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnClean" runat="server" Text="Clear" OnClick="btnClean_Click" />
<asp:Button ID="bntInsert" runat="server" Text="Insert" OnClick="bntInsert_Click" />
</fieldset>
<asp:GridView ID="gvProfiles" runat="server" AutoGenerateColumns="false" OnRowCommand="gvProfiles_RowCommand" OnRowDataBound="gvProfiles_RowDataBound">
<Columns>
<asp:BoundField DataField="EPRF_ID" HeaderText="Code" />
<asp:BoundField DataField="EPRF_DESC" HeaderText="Description" />
<asp:BoundField DataField="EPRF_TIMEOUT" HeaderText="Timeout" />
<asp:TemplateField HeaderText="Status"><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("EPRF_ID") %>' /><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:ButtonField CommandName="Edit" Text="Edit" />
</Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
