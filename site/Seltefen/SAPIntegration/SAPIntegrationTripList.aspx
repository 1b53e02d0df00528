<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SAPIntegrationTripList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litId" runat="server" />
<asp:TextBox ID="txtIdValue" runat="server" />
<asp:Literal ID="litDateProcInit" runat="server" />
<asp:TextBox ID="txtDateProcInit" runat="server" />
<asp:Literal ID="litDateProcEnd" runat="server" />
<asp:TextBox ID="txtDateProcEnd" runat="server" />
<asp:Literal ID="litDateVincInit" runat="server" />
<asp:TextBox ID="txtDateVincInit" runat="server" />
<asp:Literal ID="litDateVincEnd" runat="server" />
<asp:TextBox ID="txtDateVincEnd" runat="server" />
<asp:Literal ID="litCompany" runat="server" />
<asp:DropDownList ID="ddlCompanyValue" runat="server" />
<asp:Literal ID="litVehicle" runat="server" />
<asp:TextBox ID="txtVehicleValue" runat="server" />
<asp:Literal ID="litFile" runat="server" />
<asp:TextBox ID="txtFile" runat="server" />
<asp:RadioButton ID="rbtOpcaoAnalitic" runat="server" />
<asp:RadioButton ID="rbtOpcaoSintetic" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" Text="Filter" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<asp:Button ID="btnExportAnalitic" runat="server" Text="ExportAnalitic" />
<asp:GridView ID="grdSAPIntegrationDetailsAnalitic" runat="server" AutoGenerateColumns="true" />
<asp:GridView ID="grdSAPIntegrationDetailsAnaliticExport" runat="server" AutoGenerateColumns="true" />
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnExportSintetic" runat="server" Text="ExportSintetic" />
<asp:GridView ID="grdSAPIntegrationDetailsSintetic" runat="server" AutoGenerateColumns="true" />
<asp:GridView ID="grdSAPIntegrationDetailsSinteticExport" runat="server" AutoGenerateColumns="true" />
<uc:Paging ID="Wuc_Paginacao2" runat="server" />
<fieldset id="fdsFilterArea" runat="server"></fieldset>
</asp:Content>
