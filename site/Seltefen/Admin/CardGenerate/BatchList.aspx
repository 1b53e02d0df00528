<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BatchList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
    <asp:Literal ID="litUserType" runat="server" Text="User type" /> <select id="ddlUserType" runat="server"></select>
    <input type="hidden" id="hdnUrl" runat="server" />
    <br />
    <asp:RadioButton ID="rbt1Via" runat="server" GroupName="rbtTransType" Text="1ª via" />
    <asp:RadioButton ID="rbt2via" runat="server" GroupName="rbtTransType" Text="2ª via" />
    <asp:RadioButton ID="rbt1ViaReimp" runat="server" GroupName="rbtTransType" Text="Reimpressão 1ª via" />
    <asp:RadioButton ID="rbt2ViaReimp" runat="server" GroupName="rbtTransType" Text="Reimpressão 2ª via" />
    <asp:RadioButton ID="rbtAvulso1Via" runat="server" GroupName="rbtTransType" Text="Avulso 1ª via" AutoPostBack="true" OnCheckedChanged="rbtAvulso_OnCheckedChanged" />
    <asp:RadioButton ID="rbtAvulso2Via" runat="server" GroupName="rbtTransType" Text="Avulso 2ª via" AutoPostBack="true" OnCheckedChanged="rbtAvulso_OnCheckedChanged" />
    <asp:RadioButton ID="rbtFuncional" runat="server" GroupName="rbtTransType" Text="Funcional" />
    <asp:RadioButton ID="rbtPagamentoAtrasado" runat="server" GroupName="rbtTransType" Text="Pagamento atrasado" />
    <asp:RadioButton ID="rbtRecadastroEspecial" runat="server" GroupName="rbtTransType" Text="Recadastro especial" />
    <asp:RadioButton ID="rbtChipMorto" runat="server" GroupName="rbtTransType" Text="Chip morto" />
    <asp:RadioButton ID="rbtProvisorio" runat="server" GroupName="rbtTransType" Text="Provisório" />
    <asp:Label ID="litNameStudent" runat="server" />
    <br />
    City <select id="ddlCities" runat="server"></select>
    <div id="divPreRegistrationLocal" runat="server">
        <asp:Label ID="litPreRegistrationLocal" runat="server" Text="Pre-registration local" />
        <select id="ddlPreRegistrationLocal" runat="server" onchange="this.form.submit();" OnServerChange="ddlPreRegistrationLocal_ServerChange"></select>
    </div>
    <asp:Label ID="litPeriod" runat="server" Text="Period" /> <asp:TextBox ID="txtBegin" runat="server" />
    <asp:Label ID="lblEndPeriod" runat="server" Text="to" /> <asp:TextBox ID="txtEnd" runat="server" />
    <asp:Label ID="lblLetterBegin" runat="server" Text="Letters" /> <asp:TextBox ID="txtLetterBegin" runat="server" MaxLength="1" />
    <asp:Label ID="lblLetterEnd" runat="server" Text="to" /> <asp:TextBox ID="txtLetterEnd" runat="server" MaxLength="1" />
    <div id="divAvulso" runat="server">
        <asp:Label ID="lblAvulso" runat="server" Text="Users" />
        <select id="ddlUserAvulso" runat="server" multiple="true" size="10"></select>
    </div>
    <asp:Literal ID="litCommnet" runat="server" Text="Comment" /> <asp:TextBox ID="txtComment" runat="server" />
    <asp:Label ID="lblDeliveryLocal" runat="server" Text="Delivery local" /> <select id="ddlDeliveryLocal" runat="server"></select>
</fieldset>
    <asp:Button ID="btnPreview" runat="server" Text="Preview" OnClick="btnPreview_OnClick" />
    <asp:Button ID="btnPendency" runat="server" Text="Pending" OnClick="btnPendency_OnClick" />
    <asp:Button ID="btnBatch" runat="server" Text="Generate batch" OnClick="btnBatch_OnClick" />
    <asp:Button ID="btnBatchLocal" runat="server" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <asp:GridView ID="grdBatch" runat="server" OnRowDataBound="grdBatch_RowDataBound"></asp:GridView>
</asp:Content>
