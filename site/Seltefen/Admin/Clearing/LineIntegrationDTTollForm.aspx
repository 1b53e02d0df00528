<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Seltefen_Admin_Clearing_LineIntegrationDTTollForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litGroup" runat="server" />
    <asp:ListBox ID="listIntegration" runat="server"></asp:ListBox>
    <asp:Literal ID="litDtStart" runat="server" />
    <asp:TextBox ID="txtStartDate" runat="server" />
    <asp:Literal ID="litPercentOrig" runat="server" />
    <asp:TextBox ID="txtPercentOrig" runat="server" />
    <asp:Literal ID="litTollOrig" runat="server" />
    <asp:TextBox ID="txtTollOrig" runat="server" />
    <asp:Literal ID="litTollDest" runat="server" />
    <asp:TextBox ID="txtTollDest" runat="server" />
    <asp:Button ID="btnADD" runat="server" OnClick="btnADD_Click" />
    <asp:Button ID="btnUpdate" runat="server" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
    <asp:GridView ID="grdLineIntegrationToll" runat="server" AutoGenerateColumns="true" OnRowCommand="grdLineIntegrationToll_RowCommand" OnRowDataBound="grdLineIntegrationToll_RowDataBound"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsInsertArea" runat="server"></div>
</asp:Content>
