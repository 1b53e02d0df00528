<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.RechargeValidityGroupsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:TextBox ID="txtId" runat="server" />
<asp:TextBox ID="txtDescricao" runat="server" />
<asp:TextBox ID="txtQtDias" runat="server" />
<asp:GridView ID="grdRechargeValidityGroupsList" runat="server" OnRowDataBound="grdRechargeValidityGroups_RowDataBound" OnRowCommand="grdRechargeValidityGroups_RowCommand" AutoGenerateColumns="true">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:HiddenField ID="hidRowId" runat="server" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
