<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BankStatementGenerator" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<script type="text/javascript">
    // The file's record count (lnkDetails) lists the file's payment orders; Pending/incomplete lists the
    // chosen payee's orders whose payer data are incomplete.
    function OpenDetails(pFileId) { window.open('PaymentOrderList.aspx?file=' + pFileId); }
    function OpenPendingIncomplete() {
        window.open('BankStatementPendingIncomplete.aspx?CEDID=' + encodeURIComponent(jQuery('select[id$=ddlCED_ID]').val()));
        return false;
    }
</script>
<asp:Literal ID="litConfirmSentFile" runat="server" />
<asp:Literal ID="litSelectCED" runat="server" />
<fieldset id="fdsMainForm" runat="server">
<asp:Literal ID="litCED_ID" runat="server" Text="Payee" />
<asp:DropDownList ID="ddlCED_ID" runat="server" />
<asp:Button ID="btnProcess" runat="server" Text="Process" OnClick="btnProcess_Click" />
<asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
<asp:Button ID="btnPendingIncomplete" runat="server" Text="Pending (incomplete data)" OnClientClick="return OpenPendingIncomplete();" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</fieldset>
<asp:Literal ID="litResult" runat="server" />
<asp:Literal ID="litPopTitle" runat="server" />
<asp:GridView ID="grdScheduledPaymentsFile" runat="server" AutoGenerateColumns="false" OnRowCommand="grdScheduledPaymentsFile_RowCommand" OnRowDataBound="grdScheduledPaymentsFile_RowDataBound">
  <Columns>
    <asp:BoundField DataField="SPFM_ID" HeaderText="Code" />
    <asp:TemplateField HeaderText="File">
      <ItemTemplate>
        <asp:LinkButton ID="lnkDownload" runat="server" CommandName="download" CommandArgument='<%# Eval("CED_ID") + "|" + Eval("SPFM_FILENAME") %>' />
        <asp:HyperLink ID="hlnkDownload" runat="server" />
      </ItemTemplate>
    </asp:TemplateField>
    <asp:BoundField DataField="SPFM_CREATIONDATE" HeaderText="Created" />
    <asp:BoundField DataField="SPFM_TOTALAMOUNT" HeaderText="Total" />
    <asp:BoundField DataField="SPFM_FILELAYOUT" HeaderText="Layout" />
    <asp:TemplateField HeaderText="Records"><ItemTemplate><asp:LinkButton ID="lnkDetails" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="Sent">
      <ItemTemplate><asp:ImageButton ID="btnConfirmTransmission" runat="server" CommandName="confirmtransmission" CommandArgument='<%# Eval("SPFM_ID") %>' /></ItemTemplate>
    </asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_PaginacaoSPFM" runat="server" />
</asp:Content>
