<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.UsagePlanBonusMtForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litPlanBonus" runat="server" />
<asp:DropDownList ID="ddlPlanBonus" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litValidityQtyDay" runat="server" />
<asp:TextBox ID="txtValidityQtyDay" runat="server" />
<asp:Literal ID="litValidity" runat="server" />
<asp:TextBox ID="txtValidityStart" runat="server" />
<asp:Literal ID="litUntil" runat="server" />
<asp:TextBox ID="txtValidityEnd" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<asp:Button ID="btnNewRangeBonus" runat="server" OnClick="btnNewRangeBonus_Click" Text="NewRangeBonus" />
<asp:GridView ID="grdRangeBonus" runat="server" AutoGenerateColumns="true" OnRowCommand="grdRangeBonus_RowCommand" OnRowDataBound="grdRangeBonus_RowDataBound">
    <Columns><asp:TemplateField><ItemTemplate>
<asp:HiddenField ID="hidRowId" runat="server" />
<asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" />
    </ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
