<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsageBillList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litProvider" runat="server" />
<asp:TextBox ID="txtProvider" runat="server" />
<asp:ImageButton ID="imgProviderSearch" runat="server" />
<asp:HiddenField ID="hidProviderId" runat="server" />
<asp:Literal ID="litPayLimitDate" runat="server" />
<asp:TextBox ID="txtPayLimitDateIni" runat="server" />
<asp:Literal ID="litPayLimitDateAte" runat="server" />
<asp:TextBox ID="txtPayLimitDateEnd" runat="server" />
<asp:Literal ID="litDataFechamento" runat="server" />
<asp:TextBox ID="txtClosureDateIni" runat="server" />
<asp:Literal ID="litDataFechamentoAte" runat="server" />
<asp:TextBox ID="txtClosureDateEnd" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:GridView ID="grdUsagePlanBillClosure" runat="server" AutoGenerateColumns="true" OnRowCommand="grdUsagePlanBillClosure_RowCommand">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:HiddenField ID="hidRowId" runat="server" />
<asp:ImageButton ID="imbBillSummary" runat="server" CommandName="imbBillSummary" />
<asp:ImageButton ID="imbBillDetail" runat="server" CommandName="imbBillDetail" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
