<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.RechargeValidityGroupsList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
Id <asp:TextBox ID="txtId" runat="server" />
Description <asp:TextBox ID="txtDescricao" runat="server" />
Days <asp:TextBox ID="txtQtDias" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
</fieldset>
<asp:GridView ID="grdRechargeValidityGroupsList" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdRechargeValidityGroups_RowDataBound" OnRowCommand="grdRechargeValidityGroups_RowCommand">
  <Columns>
    <asp:BoundField DataField="RVG_ID" HeaderText="Id" />
    <asp:BoundField DataField="RVG_DESC" HeaderText="Description" />
    <asp:BoundField DataField="RVG_DAYSTORECHARGE" HeaderText="Days" />
    <asp:BoundField DataField="RVG_STATUS" HeaderText="Status" />
    <asp:TemplateField><ItemTemplate>
      <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("RVG_ID") %>' />
      <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' Text="Edit" />
    </ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
