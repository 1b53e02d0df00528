<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LowManual" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:TextBox ID="txtIssueDate" runat="server" />
<asp:RadioButtonList ID="rdbSelectCard" runat="server" OnSelectedIndexChanged="rdbSelectCard_SelectedIndexChanged" AutoPostBack="true" />
<asp:Label ID="lblCardNumber" runat="server" />
<asp:TextBox ID="txtCardNumber" runat="server" />
<asp:RequiredFieldValidator ID="rfvCardNumber" runat="server" ControlToValidate="txtCardNumber" />
<asp:GridView ID="dgdOpenCards" runat="server" AutoGenerateColumns="true" OnRowCommand="dgdOpenCards_RowCommand" OnRowDataBound="dgdOpenCards_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="lbtnCard" runat="server" CommandName="lbtnCard" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnSeach" runat="server" Text="Seach" OnClick="btnSeach_Click" />
</asp:Content>
