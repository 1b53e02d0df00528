<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LowManualProcess" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litName" runat="server" />
<asp:TextBox ID="txtName" runat="server" />
<asp:Literal ID="litCardNumber" runat="server" />
<asp:TextBox ID="txtCardNumber" runat="server" />
<asp:LinkButton ID="lnkExtract" runat="server" Text="Extract" />
<asp:Literal ID="litRequest" runat="server" />
<asp:GridView ID="dgdRequest" runat="server" AutoGenerateColumns="true">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="lbtnAction" runat="server" CommandName="lbtnAction" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Uc_Paginacao1" runat="server" />
<asp:HiddenField ID="hidIndex" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
