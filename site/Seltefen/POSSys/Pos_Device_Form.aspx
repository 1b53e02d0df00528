<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_Device_Form" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:Paging ID="DevXLineWuc_Paginacao1" runat="server" />
    <asp:TextBox ID="DeviceXParameters_Ins_TxtId" runat="server" />
    <asp:DropDownList ID="DropDownList1" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="DropDownList2" runat="server"></asp:DropDownList>
    <asp:HiddenField ID="HiddenField1" runat="server" />
    <asp:HiddenField ID="HiddenField2" runat="server" />
    <uc:Paging ID="WUC_PAGINACAOPAYMENTS" runat="server" />
    <uc:Paging ID="Wuc_Paginacao" runat="server" />
    <uc:Paging ID="Wuc_PaginacaoCondition" runat="server" />
    <uc:Paging ID="Wuc_PaginacaoParameters" runat="server" />
    <uc:Paging ID="Wuc_PaginacaoTransportProvider" runat="server" />
    <asp:Button ID="btnInsertParam" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnSaveReceipt" runat="server" />
    <asp:CheckBox ID="chkSunday" runat="server" />
    <asp:CheckBox ID="chkMonday" runat="server" />
    <asp:CheckBox ID="chkTuesday" runat="server" />
    <asp:CheckBox ID="chkWednesday" runat="server" />
    <asp:CheckBox ID="chkThursday" runat="server" />
    <asp:CheckBox ID="chkFriday" runat="server" />
    <asp:CheckBox ID="chkSaturday" runat="server" />
    <asp:DropDownList ID="ddlCondition" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlDeviceType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlIssuer" runat="server" OnSelectedIndexChanged="ddlIssuer_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:DropDownList ID="ddlLines" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlOperationType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlPaymentMode" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlReceipt" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlSAMNumber" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlSAMType" runat="server" OnSelectedIndexChanged="ddlSAMType_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <asp:DropDownList ID="ddlSCMDeviceType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlTransportProvider" runat="server"></asp:DropDownList>
    <div id="divInsertLine" runat="server"></div>
    <asp:GridView ID="grdLine" runat="server"></asp:GridView>
    <asp:GridView ID="grdPos_DeviceXDeviceConditions" runat="server"></asp:GridView>
    <asp:GridView ID="grdPos_DeviceXPaymentModes" runat="server"></asp:GridView>
    <asp:GridView ID="grdPos_DeviceXReceipt" runat="server" OnRowEditing="grdPos_DeviceXReceipt_RowEditing"></asp:GridView>
    <asp:GridView ID="grdScm_DeviceParameters" runat="server" OnRowEditing="grdScm_DeviceParameters_RowEditing"></asp:GridView>
    <asp:GridView ID="grdTransportProvider" runat="server"></asp:GridView>
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:Literal ID="litLine" runat="server" />
    <asp:Panel ID="pnlDeviceXParameters_Forms" runat="server"></asp:Panel>
    <asp:Panel ID="pnlDeviceXParameters_Ins" runat="server"></asp:Panel>
    <asp:Panel ID="pnlDeviceXReceipt_List" runat="server"></asp:Panel>
    <asp:Panel ID="pnlReceiptXDevice_Form" runat="server"></asp:Panel>
    <asp:Panel ID="pnlTabs" runat="server"></asp:Panel>
    <asp:TextBox ID="txtBeginDate" runat="server" />
    <asp:TextBox ID="txtBeginHour" runat="server" />
    <asp:TextBox ID="txtDataType" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:TextBox ID="txtEndDate" runat="server" />
    <asp:TextBox ID="txtEndHour" runat="server" />
    <asp:TextBox ID="txtEndTime" runat="server" />
    <asp:TextBox ID="txtID" runat="server" />
    <asp:TextBox ID="txtScmDeviceID" runat="server" />
    <asp:TextBox ID="txtStartTime" runat="server" />
    <asp:TextBox ID="txtValue" runat="server" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
