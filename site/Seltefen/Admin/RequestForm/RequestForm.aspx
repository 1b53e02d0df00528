<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="Seltefen_Admin_WSCH_LimitsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="litCodigoOficio" runat="server" />
    <asp:TextBox ID="txtCodigoOficio" runat="server" />
    <asp:Label ID="lblTransportProvider" runat="server" />
    <select id="ddlTransportProvider" runat="server"></select>
    <asp:RequiredFieldValidator ID="rqvDataFinal" runat="server" ControlToValidate="ddlTransportProvider" />
    <asp:Label ID="lblOpenDate" runat="server" />
    <asp:TextBox ID="txtOpenDate" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtOpenDate" />
    <asp:Label ID="litObservacao" runat="server" />
    <asp:TextBox ID="txtObservacao" runat="server" />
    <asp:Label ID="litStatus" runat="server" />
    <select id="ddlStatus" runat="server"></select>
    <asp:Label ID="litBatchNbr" runat="server" />
    <select id="ddlBatchNbr" runat="server"></select>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddlBatchNbr" />
    <asp:Label ID="litDateClose" runat="server" />
    <asp:TextBox ID="txtDateClose" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtDateClose" />
    <div id="ClosedContainer" runat="server"></div>
    <asp:Button ID="btnSalvar" runat="server" OnClick="btnSalvar_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
