<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.User.RegistrationHandicappedForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:GridView ID="grdHistory" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="CRH_RENEWDATE" HeaderText="Recadastro" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="CRH_STATUS" HeaderText="Tipo" />
            <asp:BoundField DataField="CRH_REGUSER" HeaderText="Responsável" />
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnRenew" runat="server" Text="Recadastrar" OnClick="btnRenew_Click" />
</asp:Content>
