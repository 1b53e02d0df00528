<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BankStatementGenerator" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:Literal ID="litConfirmSentFile" runat="server" />
<asp:Literal ID="litSelectCED" runat="server" />
<asp:Literal ID="litCED_ID" runat="server" />
<asp:DropDownList ID="ddlCED_ID" runat="server" />
<asp:Button ID="btnProcess" runat="server" OnClick="btnProcess_Click" />
<asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
<asp:Button ID="btnPendingIncomplete" runat="server" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
<asp:Literal ID="litResult" runat="server" />
<asp:Literal ID="litPopTitle" runat="server" />
<asp:GridView ID="grdScheduledPaymentsFile" runat="server" AutoGenerateColumns="true" OnRowCommand="grdScheduledPaymentsFile_RowCommand" OnRowDataBound="grdScheduledPaymentsFile_RowDataBound"><Columns><asp:TemplateField><ItemTemplate><asp:ImageButton ID="btnConfirmTransmission" runat="server" /> <asp:HyperLink ID="hlnkDownload" runat="server" /> <asp:LinkButton ID="lnkDetails" runat="server" /> <asp:LinkButton ID="lnkDownload" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<uc:Paging ID="Wuc_PaginacaoSPFM" runat="server" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
