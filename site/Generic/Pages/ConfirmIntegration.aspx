<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="ConfirmIntegration" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <input type="hidden" id="hidIntegrationMatrixItemJSONList" runat="server" />
    <div id="divInformationContent" runat="server"></div>
    <asp:Literal ID="lblStatusSaving" runat="server" />
    <asp:GridView ID="grdIntegrations" runat="server" AutoGenerateColumns="true" OnRowCreated="grdIntegrations_RowCreated" OnRowDataBound="grdIntegrations_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:CheckBox ID="chkAll" runat="server" />
            <asp:CheckBox ID="chkItem" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
</asp:Content>
