<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Seltefen_Admin_Clearing_LineIntegrationDTTollForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="fdsInsertArea" runat="server">
    <asp:Literal ID="litGroup" runat="server" Text="Integrations" />
    <asp:ListBox ID="listIntegration" runat="server" SelectionMode="Multiple"></asp:ListBox>
    <asp:Literal ID="litDtStart" runat="server" Text="Start date (dd/mm/yyyy)" />
    <asp:TextBox ID="txtStartDate" runat="server" />
    <asp:Literal ID="litPercentOrig" runat="server" Text="Origin percentage" />
    <asp:TextBox ID="txtPercentOrig" runat="server" />
    <asp:Literal ID="litTollOrig" runat="server" Text="Origin toll" />
    <asp:TextBox ID="txtTollOrig" runat="server" />
    <asp:Literal ID="litTollDest" runat="server" Text="Destination toll" />
    <asp:TextBox ID="txtTollDest" runat="server" />
    <asp:Button ID="btnADD" runat="server" Text="Add" OnClick="btnADD_Click" />
    <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
    </div>
    <%-- The row commands read the rule from cell 0 and the date from cell 2; grdLineIntegrationToll_RowDataBound
         formats cells 2 to 5. --%>
    <asp:GridView ID="grdLineIntegrationToll" runat="server" AutoGenerateColumns="false" OnRowCommand="grdLineIntegrationToll_RowCommand" OnRowDataBound="grdLineIntegrationToll_RowDataBound">
        <Columns>
            <asp:BoundField DataField="LI_ID" HeaderText="Integration" />
            <asp:BoundField DataField="INTEG_DESC" HeaderText="Description" />
            <asp:BoundField DataField="LID_DATE" HeaderText="Start" />
            <asp:BoundField DataField="LID_PERCENT_ORIG" HeaderText="Origin %" />
            <asp:BoundField DataField="LID_TOLL_ORIG" HeaderText="Origin toll" />
            <asp:BoundField DataField="LID_TOLL_DEST" HeaderText="Destination toll" />
            <asp:ButtonField CommandName="Editar" Text="Edit" />
            <asp:ButtonField CommandName="Excluir" Text="Delete" />
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <%-- LoadPageSettings (called on load) and ApenasTeclasNumericas (the amounts' key filter) come with
         jquery/js/js_FEntrada.js. --%>
</asp:Content>
