<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.CorrelationList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:DropDownList ID="ddlIssuer" runat="server" />
<asp:DropDownList ID="ddlApplication" runat="server" />
<asp:DropDownList ID="ddlRelatedIssuer" runat="server" />
<asp:DropDownList ID="ddlRelatedApplication" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:HiddenField ID="hidCPRCID" runat="server" />
<asp:Button ID="btnList" runat="server" Text="List" OnClick="btnList_Click" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
<asp:GridView ID="ctList" runat="server" AutoGenerateColumns="true" OnRowCommand="ctList_RowCommand" OnRowDataBound="ctList_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:ImageButton ID="imbEdit" runat="server" CommandName="imbEdit" />
<asp:ImageButton ID="imbDeactivate" runat="server" CommandName="imbDeactivate" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
</asp:Content>
