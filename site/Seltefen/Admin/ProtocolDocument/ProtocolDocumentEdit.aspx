<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ProtocolDocumentEdit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="fdsWaitingForm" runat="server"><asp:Literal ID="Waiting" runat="server" /></div>
    <div id="fdsMainForm" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:HiddenField ID="hidHash" runat="server" />
    <input type="hidden" id="hidListStatusAssigned" runat="server" />
    <asp:Literal ID="litCardDesign" runat="server" Text="Layout do cartão" />
    <asp:DropDownList ID="ddlCardDesign" runat="server"></asp:DropDownList>
    <asp:Literal ID="litProtocolType" runat="server" Text="Tipo de protocolo" />
    <asp:DropDownList ID="ddlProtocolType" runat="server" OnSelectedIndexChanged="ddlProtocolType_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:Literal ID="litStatus" runat="server" Text="Status" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="Literal1" runat="server" />
    <table id="Table1" runat="server">
        <tr>
            <td><asp:Literal ID="litStatusNotAssigned" runat="server" Text="Situações do cartão" /><br />
                <asp:ListBox ID="lstStatusNotAssigned" runat="server" SelectionMode="Multiple"></asp:ListBox></td>
            <td><input type="button" value="&gt;" onclick="MoveStatus('lstStatusNotAssigned', 'lstStatusAssigned')" /><br />
                <input type="button" value="&lt;" onclick="MoveStatus('lstStatusAssigned', 'lstStatusNotAssigned')" /></td>
            <td><asp:Literal ID="litStatusAssigned" runat="server" Text="Situações do protocolo" /><br />
                <asp:Panel ID="pnlStatusNotAssigned" runat="server"><select id="lstStatusAssigned" multiple="multiple" size="4"></select></asp:Panel></td>
        </tr>
    </table>
    <asp:Literal ID="litRTPDocument" runat="server" Text="Documento (.rpt)" />
    <asp:FileUpload ID="uplRPTDocument" runat="server" />
    <div id="divDownload" runat="server"><asp:LinkButton ID="lnkDownload" runat="server" Text="Baixar documento" OnClientClick="DownloadRpt(); return false;" /></div>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Voltar" CausesValidation="false" />
    </div>
    <script type="text/javascript">
        // The card statuses of the chosen protocol type stand in the right-hand list; the save reads
        // them from hidListStatusAssigned, ';' between them.
        function StatusList(pId) {
            return pId == 'lstStatusAssigned' ? document.getElementById(pId) : document.getElementById('<%= lstStatusNotAssigned.ClientID %>');
        }
        function MoveStatus(pFrom, pTo) {
            var lFrom = StatusList(pFrom), lTo = StatusList(pTo);
            for (var i = lFrom.options.length - 1; i >= 0; i--)
                if (lFrom.options[i].selected) { var lOption = lFrom.options[i]; lOption.selected = false; lTo.appendChild(lOption); }
            var lAssigned = StatusList('lstStatusAssigned'), lValues = [];
            for (var j = 0; j < lAssigned.options.length; j++) lValues.push(lAssigned.options[j].value);
            document.getElementById('<%= hidListStatusAssigned.ClientID %>').value = lValues.join(';');
        }
        function DownloadRpt() {
            window.open('ProtocolDocumentEdit_Async.aspx?DOCP_ID=' + document.getElementById('<%= hidRowEditId.ClientID %>').value);
        }
        (function () {
            var lAssigned = document.getElementById('<%= hidListStatusAssigned.ClientID %>').value.split(';');
            var lFree = StatusList('lstStatusNotAssigned');
            for (var i = lFree.options.length - 1; i >= 0; i--)
                if (lAssigned.indexOf(lFree.options[i].value) >= 0) lFree.options[i].selected = true; else lFree.options[i].selected = false;
            MoveStatus('lstStatusNotAssigned', 'lstStatusAssigned');
        })();
    </script>
</asp:Content>
