<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_Receipt_Form" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <fieldset id="fdsMainForm" runat="server">
    <asp:Literal ID="litID" runat="server" />
    <asp:TextBox ID="txtID" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="litShortDescription" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:HiddenField ID="hidRowEditLdId" runat="server" />
    </fieldset>
    <asp:Panel ID="pnlTabs" runat="server">
    <asp:Literal ID="linesTab" runat="server" Text="Lines" />
    <asp:Panel ID="pnlLines" runat="server">
        <asp:Button ID="btnInsertPosReceiptText" runat="server" Text="Insert" OnClick="btnInsertPosReceiptText_Click" />
        <asp:GridView ID="grdPos_ReceiptText" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPos_ReceiptText_RowCommand1" OnRowEditing="grdPos_ReceiptText_RowEditing" OnRowDataBound="grdPos_ReceiptText_RowDataBound">
          <Columns>
            <asp:BoundField DataField="PRT_LINENBR" HeaderText="Line" />
            <asp:BoundField DataField="PRT_TEXT" HeaderText="Text" />
            <asp:BoundField DataField="PRT_HFFLAG" HeaderText="Header/Footer" />
            <asp:BoundField DataField="PRT_STATUS" HeaderText="Status" />
            <asp:ButtonField CommandName="Edit" Text="Edit" />
          </Columns>
        </asp:GridView>
        <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    </asp:Panel>
    <asp:Panel ID="pnlLinesIns" runat="server">
        <asp:TextBox ID="ReceiptText_ID" runat="server" />
        <asp:DropDownList ID="DropDownList1" runat="server"></asp:DropDownList>
        <asp:TextBox ID="ReceiptText_text" runat="server" />
        <asp:Panel ID="pnlRdb" runat="server">
            <asp:Label ID="lblHeader" runat="server" Text="Header" /><input type="radio" id="rblHeader" runat="server" />
            <asp:Label ID="lblFooter" runat="server" Text="Footer" /><input type="radio" id="rblFooter" runat="server" />
        </asp:Panel>
        <asp:Button ID="ReceiptText_btnSave" runat="server" OnClick="btnSaveLine_Click" />
        <asp:Button ID="Button2" runat="server" Text="Back" OnClick="btnBackLine_Click" />
        <asp:HiddenField ID="ReceiptText_RowEditID" runat="server" />
    </asp:Panel>
    <fieldset id="Fieldset1" runat="server"></fieldset>
    <asp:Literal ID="DevicesTab" runat="server" Text="Devices" />
    <fieldset id="Fieldset2" runat="server">
        <asp:ListBox ID="lstAvaliableDevices" runat="server" SelectionMode="Multiple"></asp:ListBox>
        <asp:ImageButton ID="btnInsertSelected" runat="server" OnClick="btnInsertSelected_ReceiptDevive_Click" />
        <asp:ImageButton ID="btnInsertAll" runat="server" OnClick="btnInsertAll_ReceiptDevive_Click" />
        <asp:ImageButton ID="btnRemoveAll" runat="server" OnClick="btnRemoveAll_ReceiptDevive_Click" />
        <asp:ImageButton ID="btnRemoveSelected" runat="server" OnClick="btnRemoveSelected_ReceiptDevive_Click" />
        <div id="divDevices" runat="server">
        <asp:ListBox ID="lstRelatedDevices" runat="server" SelectionMode="Multiple"></asp:ListBox>
        </div>
        <asp:TextBox ID="TextStartDate" runat="server" />
        <asp:TextBox ID="TextStartHour" runat="server" />
        <asp:TextBox ID="txtEndDate" runat="server" />
        <asp:TextBox ID="txtEndHour" runat="server" />
        <asp:CheckBox ID="chkMonday" runat="server" />
        <asp:CheckBox ID="chkTuesday" runat="server" />
        <asp:CheckBox ID="chkWednesday" runat="server" />
        <asp:CheckBox ID="chkThursday" runat="server" />
        <asp:CheckBox ID="chkFriday" runat="server" />
        <asp:CheckBox ID="chkSaturday" runat="server" />
        <asp:CheckBox ID="chkSunday" runat="server" />
        <asp:Button ID="btnConfirm" runat="server" OnClick="btnConfirm_ReceiptDevive_Click" />
        <asp:Button ID="Button3" runat="server" Text="Back" OnClick="btnBack_ReceiptDevive_Click" />
        <asp:HiddenField ID="HiddenField2" runat="server" />
    </fieldset>
    </asp:Panel>
</asp:Content>
