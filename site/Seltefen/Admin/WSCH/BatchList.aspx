<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SeltefenAdminWschBatchList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litNameSchool" runat="server" Text="Escola" />
    <select id="ddlNameSchool" runat="server"></select>
    <asp:Button ID="btnFilter" runat="server" Text="Filtrar" OnClick="btnFilter_Click" />
    <asp:Literal ID="litCity" runat="server" />
    <asp:Literal ID="litServiceStation" runat="server" />
    <asp:Literal ID="ltrPeriodo" runat="server" Visible="false" Text="Período" />
    <asp:GridView ID="grdPeriod" runat="server" AutoGenerateColumns="true"></asp:GridView>
    <input type="hidden" id="hdnValoreRestante" runat="server" />
    <asp:Literal ID="ltrSchoolData" runat="server" />
    <asp:GridView ID="grdBatch" runat="server" AutoGenerateColumns="true" DataKeyNames="PRB_ID" OnRowCommand="grdBatch_OnRowCommand" OnRowDataBound="grdBatch_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <input type="checkbox" id="chkRowBatch" runat="server" />
                    <asp:ImageButton ID="imbDetailBatch" runat="server" CommandName="imbDetailBatch" CommandArgument='<%# Eval("PRB_ID") %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnLiberar" runat="server" Visible="false" Text="Liberar" OnClick="btnLiberar_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Voltar" OnClick="btnBack_Click" />
</asp:Content>
