<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.DTDIExternalApplicationsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <div id="fdsMainForm" runat="server">
    <asp:Literal ID="litIssuerOrig" runat="server" Text="Origin issuer" />
    <asp:DropDownList ID="ddlIssuerOrig" runat="server"></asp:DropDownList>
    <asp:Literal ID="litApplicationOrig" runat="server" Text="Origin application" />
    <asp:TextBox ID="txtApplicationOrig" runat="server" />
    <asp:Literal ID="litIssuerDest" runat="server" Text="Destination issuer" />
    <asp:DropDownList ID="ddlIssuerDest" runat="server"></asp:DropDownList>
    <asp:Literal ID="litApplicationDest" runat="server" Text="Destination application" />
    <asp:TextBox ID="txtApplicationDest" runat="server" />
    <asp:Literal ID="litItgQty" runat="server" Text="Integrations" />
    <asp:TextBox ID="txtItgQty" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    </div>
    <%-- The row commands carry the row's index; its id is in hidRowId. --%>
    <asp:GridView ID="grdExternalApps" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdExternalApps_RowDataBound" OnRowCommand="grdExternalApps_RowCommand">
        <Columns>
            <asp:TemplateField><ItemTemplate>
                <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("DEA_ID") %>' />
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="EditRow" CommandArgument='<%# Container.DataItemIndex %>' Text="Edit" />
            </ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="ISS_ID_ORIG" HeaderText="Origin issuer" />
            <asp:BoundField DataField="APP_ID_ORIG" HeaderText="Origin application" />
            <asp:BoundField DataField="ISS_ID_DEST" HeaderText="Destination issuer" />
            <asp:BoundField DataField="APP_ID_DEST" HeaderText="Destination application" />
            <asp:BoundField DataField="DEA_ITGQTY" HeaderText="Integrations" />
            <asp:BoundField DataField="DEA_STATUS" HeaderText="Status" />
            <asp:TemplateField><ItemTemplate>
                <asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DataItemIndex %>' AlternateText="Inactivate" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
