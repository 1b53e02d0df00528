<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BatchList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litUserType" runat="server" />
    <select id="ddlUserType" runat="server"></select>
    <input type="hidden" id="hdnUrl" runat="server" />
    <asp:RadioButton ID="rbt1Via" runat="server" GroupName="rbt1Vi" />
    <asp:RadioButton ID="rbt2via" runat="server" GroupName="rbt2vi" />
    <asp:RadioButton ID="rbt1ViaReimp" runat="server" GroupName="rbt1Vi" />
    <asp:RadioButton ID="rbt2ViaReimp" runat="server" GroupName="rbt2Vi" />
    <asp:RadioButton ID="rbtAvulso1Via" runat="server" GroupName="rbtAvu" />
    <asp:RadioButton ID="rbtAvulso2Via" runat="server" GroupName="rbtAvu" />
    <asp:RadioButton ID="rbtFuncional" runat="server" GroupName="rbtFun" />
    <asp:RadioButton ID="rbtPagamentoAtrasado" runat="server" GroupName="rbtPag" />
    <asp:RadioButton ID="rbtRecadastroEspecial" runat="server" GroupName="rbtRec" />
    <asp:RadioButton ID="rbtChipMorto" runat="server" GroupName="rbtChi" />
    <asp:RadioButton ID="rbtProvisorio" runat="server" GroupName="rbtPro" />
    <asp:Label ID="litNameStudent" runat="server" />
    <select id="ddlCities" runat="server"></select>
    <asp:Label ID="litPreRegistrationLocal" runat="server" />
    <select id="ddlPreRegistrationLocal" runat="server" OnServerChange="ddlPreRegistrationLocal_ServerChange"></select>
    <div id="divPreRegistrationLocal" runat="server"></div>
    <asp:Label ID="litPeriod" runat="server" />
    <asp:TextBox ID="txtBegin" runat="server" />
    <asp:Label ID="lblEndPeriod" runat="server" />
    <asp:TextBox ID="txtEnd" runat="server" />
    <asp:Label ID="lblLetterBegin" runat="server" />
    <asp:TextBox ID="txtLetterBegin" runat="server" />
    <asp:Label ID="lblLetterEnd" runat="server" />
    <asp:TextBox ID="txtLetterEnd" runat="server" />
    <asp:Label ID="lblAvulso" runat="server" />
    <select id="ddlUserAvulso" runat="server"></select>
    <div id="divAvulso" runat="server"></div>
    <asp:Literal ID="litCommnet" runat="server" />
    <asp:TextBox ID="txtComment" runat="server" />
    <asp:Button ID="btnPreview" runat="server" OnClick="btnPreview_OnClick" />
    <asp:Button ID="btnPendency" runat="server" OnClick="btnPendency_OnClick" />
    <asp:Button ID="btnBatch" runat="server" OnClick="btnBatch_OnClick" />
    <asp:Label ID="lblDeliveryLocal" runat="server" />
    <select id="ddlDeliveryLocal" runat="server"></select>
    <asp:Button ID="btnBatchLocal" runat="server" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:GridView ID="grdBatch" runat="server" OnRowDataBound="grdBatch_RowDataBound"></asp:GridView>
    <asp:RadioButton ID="rbtAvulso" runat="server" OnCheckedChanged="rbtAvulso_OnCheckedChanged" AutoPostBack="true" GroupName="rbtAvu" />
</asp:Content>
