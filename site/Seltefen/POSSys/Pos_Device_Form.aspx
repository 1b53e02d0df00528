<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_Device_Form" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <fieldset>
    <asp:TextBox ID="txtID" runat="server" Enabled="false" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlDeviceType" runat="server"></asp:DropDownList>
    <asp:TextBox ID="txtScmDeviceID" runat="server" />
    <asp:DropDownList ID="ddlSCMDeviceType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlIssuer" runat="server" OnSelectedIndexChanged="ddlIssuer_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:DropDownList ID="ddlSAMType" runat="server" OnSelectedIndexChanged="ddlSAMType_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:DropDownList ID="ddlSAMNumber" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlOperationType" runat="server"></asp:DropDownList>
    <asp:TextBox ID="txtStartTime" runat="server" />
    <asp:TextBox ID="txtEndTime" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    </fieldset>
    <asp:Panel ID="pnlTabs" runat="server">
    <fieldset>
        <asp:Panel ID="pnlDeviceXReceipt_List" runat="server">
            <asp:Button ID="btnInsertReceipt" runat="server" Text="Insert" OnClick="DeviceXReceipt_btnInsertReceipt_Click" />
            <asp:Button ID="btnFilterReceipt" runat="server" Text="Filter" OnClick="DeviceXReceipt_btnFilter_Click" />
            <asp:GridView ID="grdPos_DeviceXReceipt" runat="server" AutoGenerateColumns="false" OnRowCommand="DeviceXReceipt_grdPos_DeviceXReceipt_RowCommand" OnRowDataBound="DeviceXReceipt_grdPos_DeviceXReceipt_RowDataBound" OnRowEditing="grdPos_DeviceXReceipt_RowEditing">
              <Columns>
                <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PR_CODE") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="PR_CODE" HeaderText="Receipt" />
                <asp:BoundField DataField="PR_DESC" HeaderText="Description" />
                <asp:BoundField DataField="PDR_STARTDATE" HeaderText="Inicio" />
                <asp:BoundField DataField="PDR_ENDDATE" HeaderText="Fim" />
                <asp:BoundField DataField="PDR_STATUS" HeaderText="Status" />
                <asp:ButtonField CommandName="Edit" Text="Edit" />
              </Columns>
            </asp:GridView>
            <uc:Paging ID="Wuc_Paginacao" runat="server" />
        </asp:Panel>
        <asp:Panel ID="pnlReceiptXDevice_Form" runat="server">
            <asp:DropDownList ID="ddlReceipt" runat="server"></asp:DropDownList>
            <asp:DropDownList ID="DropDownList1" runat="server"></asp:DropDownList>
            <asp:TextBox ID="txtBeginDate" runat="server" />
            <asp:TextBox ID="txtBeginHour" runat="server" />
            <asp:TextBox ID="txtEndDate" runat="server" />
            <asp:TextBox ID="txtEndHour" runat="server" />
            <asp:CheckBox ID="chkMonday" runat="server" />
            <asp:CheckBox ID="chkTuesday" runat="server" />
            <asp:CheckBox ID="chkWednesday" runat="server" />
            <asp:CheckBox ID="chkThursday" runat="server" />
            <asp:CheckBox ID="chkFriday" runat="server" />
            <asp:CheckBox ID="chkSaturday" runat="server" />
            <asp:CheckBox ID="chkSunday" runat="server" />
            <asp:Button ID="btnSaveReceipt" runat="server" OnClick="DeviceXReceipt_btnSave_Click" />
            <asp:Button ID="btnBackReceipt" runat="server" Text="Back" OnClick="DeviceXReceipt_btnBack_Click" />
            <asp:HiddenField ID="HiddenField1" runat="server" />
        </asp:Panel>
    </fieldset>
    <fieldset>
        <asp:DropDownList ID="ddlPaymentMode" runat="server"></asp:DropDownList>
        <asp:Button ID="btnInsertPaymentMode" runat="server" Text="Insert" OnClick="DeviceXPaymentModes_btnInsert_Click" />
        <asp:Button ID="btnFilterPaymentMode" runat="server" Text="Filter" OnClick="DeviceXPaymentModes_btnFilter_Click" />
        <asp:GridView ID="grdPos_DeviceXPaymentModes" runat="server" AutoGenerateColumns="false" OnRowCommand="DeviceXPaymentModes_grdPos_DeviceXPaymentModes_RowCommand" OnRowDataBound="DeviceXPaymentModes_grdPos_DeviceXPaymentModes_RowDataBound">
          <Columns>
            <asp:BoundField DataField="PD_CODE" />
            <asp:BoundField DataField="PPM_CODE" HeaderText="Payment mode" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PPM_CODE") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
          </Columns>
        </asp:GridView>
        <uc:Paging ID="WUC_PAGINACAOPAYMENTS" runat="server" />
    </fieldset>
    <fieldset>
        <asp:DropDownList ID="ddlCondition" runat="server"></asp:DropDownList>
        <asp:Button ID="btnInsertCondition" runat="server" Text="Insert" OnClick="DeviceXConditions_btnInsert_Click" />
        <asp:Button ID="btnFilterCondition" runat="server" Text="Filter" OnClick="DeviceXConditions_btnFilter_Click" />
        <asp:GridView ID="grdPos_DeviceXDeviceConditions" runat="server" AutoGenerateColumns="false" OnRowCommand="DeviceXConditions_grdPos_DeviceXDeviceConditions_RowCommand" OnRowDataBound="DeviceXConditions_grdPos_DeviceXDeviceConditions_RowDataBound">
          <Columns>
            <asp:BoundField DataField="PD_CODE" />
            <asp:BoundField DataField="DC_ID" HeaderText="Condition" />
            <asp:BoundField DataField="DC_DESC" HeaderText="Description" />
            <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("DC_ID") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
          </Columns>
        </asp:GridView>
        <uc:Paging ID="Wuc_PaginacaoCondition" runat="server" />
    </fieldset>
    <fieldset>
        <asp:DropDownList ID="ddlTransportProvider" runat="server"></asp:DropDownList>
        <asp:Button ID="btnInsertTransportProvider" runat="server" Text="Insert" OnClick="DeviceXTranspProvider_btnInsert_Click" />
        <asp:Button ID="btnFilterTransportProvider" runat="server" Text="Filter" OnClick="DeviceXTranspProvider_btnFilter_Click" />
        <asp:GridView ID="grdTransportProvider" runat="server" AutoGenerateColumns="false" OnRowCommand="DeviceXTranspProvider_grdTransportProvider_RowCommand" OnRowDataBound="DeviceXTranspProvider_grdTransportProvider_RowDataBound">
          <Columns>
            <asp:BoundField DataField="SD_ID" />
            <asp:BoundField DataField="TP_ID" HeaderText="Transport provider" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("TP_ID") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
          </Columns>
        </asp:GridView>
        <uc:Paging ID="Wuc_PaginacaoTransportProvider" runat="server" />
    </fieldset>
    <fieldset>
        <asp:Panel ID="pnlDeviceXParameters_Forms" runat="server">
            <asp:Button ID="btnInsertParameter" runat="server" Text="Insert" OnClick="DeviceXParameters_Forms_btnInsertParameter_Click" />
            <asp:GridView ID="grdScm_DeviceParameters" runat="server" AutoGenerateColumns="false" OnRowCommand="DeviceXParameters_Forms_grdScm_DeviceParameters_RowCommand" OnRowDataBound="DeviceXParameters_Forms_grdScm_DeviceParameters_RowDataBound" OnRowEditing="grdScm_DeviceParameters_RowEditing">
              <Columns>
                <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("SDP_CODE") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="SDP_CODE" HeaderText="Parameter" />
                <asp:BoundField DataField="SDP_DATATYPE" HeaderText="Data type" />
                <asp:BoundField DataField="SDP_VALUE" HeaderText="Value" />
                <asp:BoundField DataField="SDP_STATUS" HeaderText="Status" />
                <asp:ButtonField CommandName="Edit" Text="Edit" />
              </Columns>
            </asp:GridView>
            <uc:Paging ID="Wuc_PaginacaoParameters" runat="server" />
        </asp:Panel>
        <asp:Panel ID="pnlDeviceXParameters_Ins" runat="server">
            <asp:TextBox ID="DeviceXParameters_Ins_TxtId" runat="server" />
            <asp:TextBox ID="txtDataType" runat="server" />
            <asp:TextBox ID="txtValue" runat="server" />
            <asp:DropDownList ID="DropDownList2" runat="server"></asp:DropDownList>
            <asp:Button ID="btnInsertParam" runat="server" OnClick="DeviceXParameters_Ins_btnInsert_Click" />
            <asp:Button ID="btnBackParam" runat="server" Text="Back" OnClick="DeviceXParameters_Ins_btnBack_Click" />
            <asp:HiddenField ID="HiddenField2" runat="server" />
        </asp:Panel>
    </fieldset>
    <fieldset>
        <div id="divInsertLine" runat="server">
            <asp:DropDownList ID="ddlLines" runat="server"></asp:DropDownList>
            <asp:Button ID="btnInsertLine" runat="server" Text="Insert" OnClick="DevXLinebtnInsertLine_Click" />
        </div>
        <asp:Literal ID="litLine" runat="server" />
        <asp:GridView ID="grdLine" runat="server" AutoGenerateColumns="false" DataKeyNames="PDLD_ID" OnRowCommand="DevXLineGrdLine_RowCommand">
          <Columns>
            <asp:BoundField DataField="LD_ID" HeaderText="Line" />
            <asp:BoundField DataField="LD_DESC" HeaderText="Description" />
            <asp:ButtonField CommandName="OpenLine" Text="Sections" />
            <asp:ButtonField CommandName="ExcludeLine" Text="Exclude" />
          </Columns>
        </asp:GridView>
        <uc:Paging ID="DevXLineWuc_Paginacao1" runat="server" />
    </fieldset>
    </asp:Panel>
</asp:Content>
