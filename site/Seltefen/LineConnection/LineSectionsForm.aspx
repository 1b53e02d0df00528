<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineSectionsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litTranspProvider" runat="server" />
    <asp:TextBox ID="txtTranspProvider" runat="server" />
    <img id="imgTranspProviderSearch" runat="server" alt="" />
    <img id="imgTranspProviderClear" runat="server" alt="" />
    <asp:HiddenField ID="hidTranspProviderId" runat="server" />
    <asp:Literal ID="litLine" runat="server" />
    <asp:TextBox ID="txtLine" runat="server" />
    <img id="imgLineDetailsSearch" runat="server" alt="" />
    <img id="imgLineClear" runat="server" alt="" />
    <asp:HiddenField ID="hidLineDetailsId" runat="server" />
    <asp:Literal ID="litDesc" runat="server" />
    <asp:TextBox ID="txtDesc" runat="server" />
    <div id="pLineSection" runat="server"></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:HiddenField ID="hidRowEditLdId" runat="server" />
    <asp:HiddenField ID="hidRowEditLsId" runat="server" />
    <asp:HiddenField ID="HiddenValPointId" runat="server" />
    <asp:HiddenField ID="hidPointInfraId" runat="server" />
    <asp:Literal ID="litInfraStructureTab" runat="server" />
    <asp:Literal ID="litConnectionTab" runat="server" />
    <asp:Literal ID="litValPoint" runat="server" />
    <asp:TextBox ID="txtValPointDesc" runat="server" />
    <asp:Button ID="btnSaveValPoint" runat="server" OnClick="btnSaveValPoint_Click" />
    <asp:Button ID="btnNewValPoint" runat="server" OnClick="btnNewValPoint_Click" />
    <div id="pValidationPoint" runat="server"></div>
    <asp:Literal ID="litNewDevice" runat="server" />
    <asp:Literal ID="litPointInfraSeq" runat="server" />
    <asp:Literal ID="litPointInfraPosition" runat="server" />
    <asp:Literal ID="litDeviceMode" runat="server" />
    <asp:DropDownList ID="ddlDeviceMode" runat="server"></asp:DropDownList>
    <asp:Button ID="btnSavePointInfra" runat="server" OnClick="btnSavePointInfra_Click" />
    <div id="pPointInfra" runat="server"></div>
    <asp:GridView ID="grdPointInfra" runat="server" AutoGenerateColumns="true" OnRowCommand="grdPointInfra_RowCommand" OnRowDataBound="grdPointInfra_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:HiddenField ID="hidDvmId" runat="server" />
            <asp:HiddenField ID="hidRowId" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <asp:Literal ID="litInfraStructAndDevicesList" runat="server" />
    <asp:Repeater ID="rptValPoint" runat="server" OnItemDataBound="rptValPoint_ItemDataBound" OnItemCommand="rptValPoint_ItemCommand"><ItemTemplate>
        <asp:GridView ID="grdPointInfraRpt" runat="server" AutoGenerateColumns="true"></asp:GridView>
        <asp:Literal ID="lEntityDestValue" runat="server" />
        <asp:Literal ID="lLCO_IDValue" runat="server" />
        <asp:Literal ID="lLD_IDDestValue" runat="server" />
        <asp:Literal ID="lLS_IDDestValue" runat="server" />
        <asp:Literal ID="lLineSection" runat="server" />
        <asp:Literal ID="lLineValue" runat="server" />
        <asp:Literal ID="lPRV_IDDestValue" runat="server" />
        <asp:Literal ID="lPrice" runat="server" />
        <asp:Literal ID="lTPDescValue" runat="server" />
        <asp:Literal ID="lTimeConnection" runat="server" />
        <asp:Literal ID="lTimeoutFare" runat="server" />
        <asp:Label ID="lblValPointDesc" runat="server" />
        <asp:TextBox ID="txtPrice" runat="server" />
        <asp:TextBox ID="txtStartDate" runat="server" />
        <asp:TextBox ID="txtTimeConnection" runat="server" />
        <asp:TextBox ID="txtTimeoutFare" runat="server" />
    </ItemTemplate></asp:Repeater>
    <div id="Fieldset1" runat="server"></div>
    <asp:Literal ID="litTranspProviderDest" runat="server" />
    <asp:TextBox ID="txtTranspProviderDest" runat="server" />
    <img id="imgTranspProviderDestSearch" runat="server" alt="" />
    <img id="imgTranspProviderDestClear" runat="server" alt="" />
    <asp:HiddenField ID="hidTranspProviderDestId" runat="server" />
    <asp:Literal ID="litLineDest" runat="server" />
    <asp:TextBox ID="txtLineDest" runat="server" />
    <img id="imgLineDetailsDestSearch" runat="server" alt="" />
    <img id="imgLineDetailsDestClear" runat="server" alt="" />
    <asp:HiddenField ID="hidLineDetailsDestId" runat="server" />
    <asp:Button ID="btnFilterConnectionFare" runat="server" OnClick="btnFilterConnectionFare_Click" />
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClearFilter" runat="server" OnClick="btnClearFilter_Click" />
    <asp:Repeater ID="rptFares" runat="server" OnItemDataBound="rptFares_OnItemDataBound"><ItemTemplate>
        <asp:GridView ID="grdPointInfraRpt" runat="server" AutoGenerateColumns="true"></asp:GridView>
        <asp:Literal ID="lEntityDestValue" runat="server" />
        <asp:Literal ID="lLCO_IDValue" runat="server" />
        <asp:Literal ID="lLD_IDDestValue" runat="server" />
        <asp:Literal ID="lLS_IDDestValue" runat="server" />
        <asp:Literal ID="lLineSection" runat="server" />
        <asp:Literal ID="lLineValue" runat="server" />
        <asp:Literal ID="lPRV_IDDestValue" runat="server" />
        <asp:Literal ID="lPrice" runat="server" />
        <asp:Literal ID="lTPDescValue" runat="server" />
        <asp:Literal ID="lTimeConnection" runat="server" />
        <asp:Literal ID="lTimeoutFare" runat="server" />
        <asp:Label ID="lblValPointDesc" runat="server" />
        <asp:TextBox ID="txtPrice" runat="server" />
        <asp:TextBox ID="txtStartDate" runat="server" />
        <asp:TextBox ID="txtTimeConnection" runat="server" />
        <asp:TextBox ID="txtTimeoutFare" runat="server" />
    </ItemTemplate></asp:Repeater>
    <asp:Button ID="btnInsertFare" runat="server" OnClick="btnInsertFare_Click" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
