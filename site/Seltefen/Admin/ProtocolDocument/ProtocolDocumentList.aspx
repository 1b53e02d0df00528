<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProtocolDocumentList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="fdsFilterArea" runat="server">
        <asp:Literal ID="litCardDesign" runat="server" Text="Layout do cartão" />
        <asp:DropDownList ID="ddlCardDesign" runat="server"></asp:DropDownList>
        <asp:Literal ID="litTypeProtocol" runat="server" Text="Tipo de protocolo" />
        <asp:DropDownList ID="ddlTypeProtocol" runat="server"></asp:DropDownList>
        <asp:Literal ID="litStatus" runat="server" Text="Status" />
        <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
        <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="Pesquisar" />
        <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" Text="Limpar" />
        <asp:Button ID="btnInsertProtocolConfirmation" runat="server" OnClick="btnInsertProtocolConfirmation_Click" Text="Incluir" />
    </div>
    <asp:GridView ID="grdDocumentProtocol" runat="server" AutoGenerateColumns="false" OnRowCommand="grdDocumentProtocol_RowCommand" OnRowDataBound="grdDocumentProtocol_RowDataBound">
        <Columns>
            <asp:BoundField DataField="CD_DESC" HeaderText="Layout do cartão" />
            <asp:BoundField DataField="DOCPT_DESC" HeaderText="Tipo de protocolo" />
            <asp:BoundField DataField="DOCP_STATUS" HeaderText="Status" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("DOCP_ID") %>' Text="Alterar" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
