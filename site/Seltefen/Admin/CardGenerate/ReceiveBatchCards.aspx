<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="Seltefen_Admin_CardGenerate_ReceiveBatchCards" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <uc:Paging ID="Wuc_Paginacao2" runat="server" />
    <asp:Button ID="btnMultDevolucao" runat="server" />
    <select id="ddlCardDeliveryLocal" runat="server"></select>
    <select id="ddlFilterDeliveryLocal" runat="server"></select>
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlTransId" runat="server"></asp:DropDownList>
    <asp:GridView ID="grdBatch" runat="server" OnRowCommand="grdBatch_OnRowCommand"></asp:GridView>
    <asp:GridView ID="grvCards" runat="server" OnRowCommand="grvCards_OnRowCommand"></asp:GridView>
    <asp:HiddenField ID="hdnCardIdBatch" runat="server" />
    <asp:HiddenField ID="hdnCards" runat="server" />
    <asp:Label ID="lblCommentDevolucao" runat="server" />
    <asp:TextBox ID="txtCardNumber" runat="server" />
    <asp:TextBox ID="txtCommentDevolucao" runat="server" />
    <asp:TextBox ID="txtDataBegin" runat="server" />
    <asp:TextBox ID="txtDataEnd" runat="server" />
    <asp:TextBox ID="txtDateReceiveCard" runat="server" />
    <asp:TextBox ID="txtIdBeggin" runat="server" />
    <asp:TextBox ID="txtIdEnd" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_OnClick" />
    <asp:Button ID="btnBatchLocal" runat="server" OnClick="btnBatchLocal_OnClick" />
    <asp:Button ID="btnReceiveLocal" runat="server" OnClick="btnReceiveLocal_OnClick" />
    <asp:Button ID="btnDevolucao" runat="server" OnClick="btnDevolucao_OnClick" />
    <asp:Button ID="btnReceiveCard" runat="server" OnClick="btnReceiveCard_OnClick" />
</asp:Content>
