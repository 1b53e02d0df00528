<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProtocolDocumentEdit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="Waiting" runat="server" />
    <div id="fdsWaitingForm" runat="server"></div>
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:HiddenField ID="hidHash" runat="server" />
    <input type="hidden" id="hidListStatusAssigned" runat="server" />
    <asp:Literal ID="litCardDesign" runat="server" />
    <asp:DropDownList ID="ddlCardDesign" runat="server"></asp:DropDownList>
    <asp:Literal ID="litProtocolType" runat="server" />
    <asp:DropDownList ID="ddlProtocolType" runat="server" OnSelectedIndexChanged="ddlProtocolType_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="Literal1" runat="server" />
    <asp:Literal ID="litStatusNotAssigned" runat="server" />
    <asp:ListBox ID="lstStatusNotAssigned" runat="server"></asp:ListBox>
    <asp:Literal ID="litStatusAssigned" runat="server" />
    <asp:Panel ID="pnlStatusNotAssigned" runat="server"></asp:Panel>
    <table id="Table1" runat="server"><tr><td></td></tr></table>
    <asp:Literal ID="litRTPDocument" runat="server" />
    <asp:FileUpload ID="uplRPTDocument" runat="server" />
    <asp:LinkButton ID="lnkDownload" runat="server" />
    <div id="divDownload" runat="server"></div>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
