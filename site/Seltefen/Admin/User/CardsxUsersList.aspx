<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.CardsxUsersList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:GridView ID="gdCards" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="CARDNUMBER" HeaderText="Cartão" />
            <asp:BoundField DataField="CRDUSR_STATUS" HeaderText="Situação" />
        </Columns>
    </asp:GridView>
</asp:Content>
