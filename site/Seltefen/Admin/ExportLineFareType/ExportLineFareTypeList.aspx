<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExportLineFareTypeList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <input type="hidden" id="hidIntegrationOrigDrop" runat="server" value="T" />
    <asp:Button ID="btnInsertPassageType" runat="server" Text="New" OnClick="btnInsertPassageType_click" />
    <div id="fdsMainForm" runat="server">
    <asp:Literal ID="litDestinationLine" runat="server" Text="Destination line" />
    <asp:DropDownList ID="ddlDestinationLine" runat="server"></asp:DropDownList>
    <asp:Label ID="lblIntegrationOrig" runat="server" Text="Origin" />
    <input type="radio" id="rbAll" name="rbOrig" runat="server" checked="true" /><asp:Label ID="litAll" runat="server" Text="All" />
    <input type="radio" id="rbLine" name="rbOrig" runat="server" /><asp:Label ID="litLine" runat="server" Text="Line" />
    <input type="radio" id="rbLineGroups" name="rbOrig" runat="server" /><asp:Label ID="litGroupLine" runat="server" Text="Line group" />
    <asp:DropDownList ID="ddlIntegrationOriginLine" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlIntegrationOriginLineGroups" runat="server"></asp:DropDownList>
    <asp:Literal ID="litSessionIn" runat="server" Text="Entry section" />
    <asp:TextBox ID="txtSessionIn" runat="server" />
    <asp:Literal ID="litBilletType" runat="server" Text="Ticket type" />
    <asp:TextBox ID="txtBilletType" runat="server" />
    <asp:Literal ID="litSessionOut" runat="server" Text="Exit section" />
    <asp:TextBox ID="txtSessionOut" runat="server" />
    <%-- "T" lists every status (Interface_LoadExportLineFareType adds no status condition for it). --%>
    <asp:Literal ID="litStatus" runat="server" Text="Status" />
    <asp:DropDownList ID="ddlStatus" runat="server">
        <asp:ListItem Value="T" Text="All" />
        <asp:ListItem Value="A" Text="Active" Selected="True" />
        <asp:ListItem Value="I" Text="Inactive" />
    </asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" Text="Filter" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
    </div>
    <%-- grdExportLineFareType_RowDataBound rewrites cells 0 (destination), 1 (origin), 2 (origin type) and 6 (status). --%>
    <asp:GridView ID="grdExportLineFareType" runat="server" AutoGenerateColumns="false" OnRowCommand="grdExportLineFareType_RowCommand" OnRowDataBound="grdExportLineFareType_RowDataBound">
        <Columns>
            <asp:BoundField DataField="LM_ID_DEST" HeaderText="Destination line" />
            <asp:BoundField DataField="ELFT_ORIG_ID" HeaderText="Origin" />
            <asp:BoundField DataField="ELFT_ORIG_TYPE" HeaderText="Origin type" />
            <asp:BoundField DataField="ELFT_DEST_SECENTRY" HeaderText="Entry section" />
            <asp:BoundField DataField="ELFT_EXTCODE" HeaderText="Ticket type" />
            <asp:BoundField DataField="ELFT_DEST_SECEXIT" HeaderText="Exit section" />
            <asp:BoundField DataField="ELFT_STATUS" HeaderText="Status" />
            <asp:TemplateField><ItemTemplate>
                <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("ELFT_ID") %>' />
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' Text="Edit" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
