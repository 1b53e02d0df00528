<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="Seltefen_Admin_CardGenerate_ReceiveBatchCards" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<fieldset>
    Batch <asp:TextBox ID="txtIdBeggin" runat="server" /> to <asp:TextBox ID="txtIdEnd" runat="server" />
    Date <asp:TextBox ID="txtDataBegin" runat="server" /> to <asp:TextBox ID="txtDataEnd" runat="server" />
    Status <asp:DropDownList ID="ddlStatus" runat="server">
        <asp:ListItem Value="" Text="" />
        <asp:ListItem Value="A" Text="Aberto" />
        <asp:ListItem Value="W" Text="Aguardando impressão" />
        <asp:ListItem Value="P" Text="Impresso" />
        <asp:ListItem Value="E" Text="Impresso com erro" />
        <asp:ListItem Value="I" Text="Inativo" />
    </asp:DropDownList>
    Delivery local <select id="ddlFilterDeliveryLocal" runat="server"></select>
    <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_OnClick" />
</fieldset>
<asp:GridView ID="grdBatch" runat="server" AutoGenerateColumns="false" OnRowCommand="grdBatch_OnRowCommand">
    <Columns>
        <asp:TemplateField><ItemTemplate>
            <input type="checkbox" name="chkBatch" value='<%# Eval("RPCB_ID") %>' title='<%# Eval("RPCB_DELIVERYPOST") %>' onclick="pickBatch(this);" />
        </ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="RPCB_ID" HeaderText="Batch" />
        <asp:BoundField DataField="RPCB_STATUS" HeaderText="Status" />
        <asp:BoundField DataField="RPCB_REGDATE" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
        <asp:BoundField DataField="RPCB_REGUSER" HeaderText="User" />
        <asp:BoundField DataField="RPCB_DELIVERYPOST" HeaderText="Delivery local" />
        <asp:BoundField DataField="RPCB_FILTER_QTD_CARDS" HeaderText="Cards" />
        <asp:TemplateField><ItemTemplate>
            <asp:LinkButton ID="lnkListCards" runat="server" CommandName="ListCards" CommandArgument='<%# Eval("RPCB_ID") %>' Text="Cards" />
        </ItemTemplate></asp:TemplateField>
    </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" GridName="Batch" />
<asp:HiddenField ID="hdnCardIdBatch" runat="server" />
<fieldset>
    Delivery local <select id="ddlCardDeliveryLocal" runat="server"><option value="DISPONÍVEL NA CENTRAL">DISPONÍVEL NA CENTRAL</option></select>
    Date <asp:TextBox ID="txtDateReceiveCard" runat="server" />
    <asp:Button ID="btnBatchLocal" runat="server" Text="Receive checked batches" OnClick="btnBatchLocal_OnClick" OnClientClick="return batchArgument(this);" />
    Carrier <asp:DropDownList ID="ddlTransId" runat="server" />
    <asp:Button ID="btnReceiveLocal" runat="server" Text="Send checked batches" OnClick="btnReceiveLocal_OnClick" OnClientClick="return batchArgument(this);" />
    <asp:Button ID="btnDevolucao" runat="server" Text="Return cards of the checked batch" OnClick="btnDevolucao_OnClick" />
    <br />
    Card <asp:TextBox ID="txtCardNumber" runat="server" />
    <asp:Button ID="btnReceiveCard" runat="server" Text="Receive card" OnClick="btnReceiveCard_OnClick" />
</fieldset>
<asp:GridView ID="grvCards" runat="server" AutoGenerateColumns="false" DataKeyNames="ISS_ID,CD_ID,CRD_SNR,USR_ID" OnRowCommand="grvCards_OnRowCommand">
    <Columns>
        <asp:TemplateField><ItemTemplate>
            <input type="checkbox" name="chkCard" value='<%# Eval("FORMATCARD") %>' />
        </ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="FORMATCARD" HeaderText="Card" />
        <asp:BoundField DataField="USR_ID" HeaderText="User" />
        <asp:BoundField DataField="USR_NAME" HeaderText="Name" />
        <asp:ButtonField CommandName="Receive" Text="Receive" />
    </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao2" runat="server" GridName="Cards" />
<asp:HiddenField ID="hdnCards" runat="server" />
<asp:Label ID="lblCommentDevolucao" runat="server" Text="Comment" Visible="false" />
<asp:TextBox ID="txtCommentDevolucao" runat="server" Visible="false" />
<asp:Button ID="btnMultDevolucao" runat="server" Text="Return checked cards" Visible="false" OnClientClick="return returnCards();" />
<script type="text/javascript">
    // the checked batch is the one Return cards lists
    function pickBatch(pBox) {
        document.getElementById('ctl00_ContentPlaceHolder1_hdnCardIdBatch').value = pBox.checked ? pBox.value : '';
    }
    // the argument the receive (btnBatchLocal) and send (btnReceiveLocal) buttons post, from the checked batches:
    // id|local|extra|ids|status|date|batch's delivery local|their delivery locals, and id|carrier|date|status|ids
    function batchArgument(pButton) {
        var lChecked = [], lBoxes = document.getElementsByName('chkBatch');
        for (var i = 0; i < lBoxes.length; i++) if (lBoxes[i].checked) lChecked.push(lBoxes[i]);
        if (lChecked.length == 0) { alert('Selecione pelo menos um lote.'); return false; }
        var lIds = [], lLocals = [];
        if (lChecked.length > 1) for (var j = 0; j < lChecked.length; j++) { lIds.push(lChecked[j].value); lLocals.push(lChecked[j].title); }
        var lDate = document.getElementById('ctl00_ContentPlaceHolder1_txtDateReceiveCard').value;
        var lArgument = pButton.id.indexOf('btnBatchLocal') >= 0
            ? [lChecked[0].value, document.getElementById('ctl00_ContentPlaceHolder1_ddlCardDeliveryLocal').value, '', lIds.join('-'), '', lDate, lChecked[0].title, lLocals.join('-')]
            : [lChecked[0].value, document.getElementById('ctl00_ContentPlaceHolder1_ddlTransId').value, lDate, '1', lIds.join('-')];
        document.forms[0].__EVENTARGUMENT.value = lArgument.join('|');
        return true;
    }
    // the checked cards (II.DD.SSSSSSSS-C|...) go back to the central through Receive card
    function returnCards() {
        var lCards = [], lBoxes = document.getElementsByName('chkCard');
        for (var i = 0; i < lBoxes.length; i++) if (lBoxes[i].checked) lCards.push(lBoxes[i].value);
        document.getElementById('ctl00_ContentPlaceHolder1_hdnCards').value = lCards.join('|');
        document.getElementById('ctl00_ContentPlaceHolder1_btnReceiveCard').click();
        return false;
    }
</script>
</asp:Content>
