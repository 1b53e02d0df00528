<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsagePlanBillClosureList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litIdUser" runat="server" />
<asp:TextBox ID="txtIdUser" runat="server" />
<asp:Literal ID="litPayLimitDate" runat="server" />
<asp:TextBox ID="txtPayLimitDateStart" runat="server" />
<asp:Literal ID="litUntil" runat="server" />
<asp:TextBox ID="txtPayLimitDateEnd" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:GridView ID="grdUsagePlanBillClosure" runat="server" AutoGenerateColumns="true" OnRowCommand="grdUsagePlanBillClosure_RowCommand" OnRowDataBound="grdUsagePlanBillClosure_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:HiddenField ID="hidRowId" runat="server" />
<asp:ImageButton ID="imgPrintBillet" runat="server" CommandName="imgPrintBillet" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
