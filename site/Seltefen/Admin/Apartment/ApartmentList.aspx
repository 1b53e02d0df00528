<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="ApartmentList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:DropDownList ID="ddlCondominium" runat="server"></asp:DropDownList>
    <asp:TextBox ID="txtNumber" runat="server" />
    <asp:TextBox ID="txtIdentification" runat="server" />
    <asp:TextBox ID="txtRGI" runat="server" />
    <asp:DropDownList ID="ddlFreightage" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" Text="Pesquisar" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" Text="Limpar" />
    <asp:GridView ID="grdApartment" runat="server" AutoGenerateColumns="false" OnRowCommand="grdApartment_RowCommand" OnRowDataBound="grdApartment_RowDataBound">
        <Columns>
            <asp:BoundField DataField="CND_DESC" HeaderText="Condomínio" />
            <asp:BoundField DataField="AP_APARTMENTNUMBER" HeaderText="Número" />
            <asp:BoundField DataField="AP_REFERENCENAME" HeaderText="Identificação" />
            <asp:BoundField DataField="AP_FREIGHTENABLED" HeaderText="Frete" />
            <asp:BoundField DataField="AP_APARTMENTRGI" HeaderText="RGI" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("AP_ID") %>' />
                    <asp:HiddenField ID="hidStatus" runat="server" Value='<%# Eval("AP_STATUS") %>' />
                    <asp:ImageButton ID="btnAlter" runat="server" AlternateText="Alterar" CommandName="Edit" CommandArgument='<%# Container.DataItemIndex %>' />
                    <asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DataItemIndex %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
