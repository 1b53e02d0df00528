<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineSectionsForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditLdId" runat="server" />
    <asp:HiddenField ID="hidRowEditLsId" runat="server" />
    <asp:HiddenField ID="HiddenValPointId" runat="server" />
    <asp:HiddenField ID="hidPointInfraId" runat="server" />
    <%-- The section: the search icons open the pop-ups (Js/Pages/LineConnection/LineConnectionsForm.js), which
         write the chosen id into the hidden field and its description into the text box. --%>
    <div id="fdsMainForm" runat="server">
    <div id="pLineSection" runat="server">
    <asp:Literal ID="litTranspProvider" runat="server" Text="Operator" />
    <asp:TextBox ID="txtTranspProvider" runat="server" />
    <img id="imgTranspProviderSearch" runat="server" alt="Search" />
    <img id="imgTranspProviderClear" runat="server" alt="Clear" />
    <asp:HiddenField ID="hidTranspProviderId" runat="server" />
    <asp:Literal ID="litLine" runat="server" Text="Line" />
    <asp:TextBox ID="txtLine" runat="server" />
    <img id="imgLineDetailsSearch" runat="server" alt="Search" />
    <img id="imgLineClear" runat="server" alt="Clear" />
    <asp:HiddenField ID="hidLineDetailsId" runat="server" />
    <asp:Literal ID="litDesc" runat="server" Text="Section" />
    <asp:TextBox ID="txtDesc" runat="server" />
    </div>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    </div>
    <%-- Once the section is saved: its validation points with their devices, and its connection fares. --%>
    <div id="pValidationPoint" runat="server">
        <asp:Literal ID="litInfraStructureTab" runat="server" Text="Validation points" />
        <asp:Literal ID="litValPoint" runat="server" Text="Validation point" />
        <asp:TextBox ID="txtValPointDesc" runat="server" />
        <asp:Button ID="btnSaveValPoint" runat="server" Text="Save point" OnClick="btnSaveValPoint_Click" />
        <asp:Button ID="btnNewValPoint" runat="server" Text="New point" OnClick="btnNewValPoint_Click" />
        <div id="pPointInfra" runat="server">
            <asp:Literal ID="litNewDevice" runat="server" Text="Device" />
            <asp:Literal ID="litPointInfraSeq" runat="server" Text="Position" />
            <asp:Literal ID="litPointInfraPosition" runat="server" />
            <asp:Literal ID="litDeviceMode" runat="server" Text="Device mode" />
            <asp:DropDownList ID="ddlDeviceMode" runat="server"></asp:DropDownList>
            <asp:Button ID="btnSavePointInfra" runat="server" Text="Add device" OnClick="btnSavePointInfra_Click" />
            <%-- grdPointInfra_RowCommand reads the position from cell 1. --%>
            <asp:GridView ID="grdPointInfra" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPointInfra_RowCommand" OnRowDataBound="grdPointInfra_RowDataBound">
                <Columns>
                    <asp:TemplateField><ItemTemplate>
                        <asp:HiddenField ID="hidDvmId" runat="server" Value='<%# Eval("DVM_ID") %>' />
                        <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("PTI_ID") %>' />
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="EditRow" CommandArgument='<%# Container.DataItemIndex %>' Text="Edit" />
                    </ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="PTI_SEQUENCE" HeaderText="Position" />
                    <asp:BoundField DataField="DVM_DESC" HeaderText="Device mode" />
                    <asp:TemplateField><ItemTemplate>
                        <asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Container.DataItemIndex %>' AlternateText="Delete" />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
        <asp:Literal ID="litInfraStructAndDevicesList" runat="server" Text="Points and devices" />
        <asp:Repeater ID="rptValPoint" runat="server" OnItemDataBound="rptValPoint_ItemDataBound" OnItemCommand="rptValPoint_ItemCommand">
            <ItemTemplate>
                <div>
                    <asp:LinkButton ID="lnkValPoint" runat="server" CommandArgument='<%# Eval("VPT_ID") %>'><asp:Label ID="lblValPointDesc" runat="server" /></asp:LinkButton>
                    <asp:GridView ID="grdPointInfraRpt" runat="server" AutoGenerateColumns="false">
                        <Columns>
                            <asp:BoundField DataField="PTI_SEQUENCE" HeaderText="Position" />
                            <asp:BoundField DataField="DVM_DESC" HeaderText="Device mode" />
                        </Columns>
                    </asp:GridView>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <div id="Fieldset1" runat="server">
        <asp:Literal ID="litConnectionTab" runat="server" Text="Connection fares" />
        <asp:Literal ID="litTranspProviderDest" runat="server" Text="Destination operator" />
        <asp:TextBox ID="txtTranspProviderDest" runat="server" />
        <img id="imgTranspProviderDestSearch" runat="server" alt="Search" />
        <img id="imgTranspProviderDestClear" runat="server" alt="Clear" />
        <asp:HiddenField ID="hidTranspProviderDestId" runat="server" />
        <asp:Literal ID="litLineDest" runat="server" Text="Destination line" />
        <asp:TextBox ID="txtLineDest" runat="server" />
        <img id="imgLineDetailsDestSearch" runat="server" alt="Search" />
        <img id="imgLineDetailsDestClear" runat="server" alt="Clear" />
        <asp:HiddenField ID="hidLineDetailsDestId" runat="server" />
        <asp:Button ID="btnFilterConnectionFare" runat="server" Text="Fares of this section" OnClick="btnFilterConnectionFare_Click" />
        <asp:Button ID="btnFilter" runat="server" Text="Filter destinations" OnClick="btnFilter_Click" />
        <asp:Button ID="btnClearFilter" runat="server" Text="Clear" OnClick="btnClearFilter_Click" />
        <table>
            <tr><th>Operator</th><th>Line</th><th>Section</th><th>Connection time</th><th>Price</th><th>Timeout</th>
                <th>New price</th><th>Start</th><th>Connection time</th><th>Timeout</th></tr>
            <asp:Repeater ID="rptFares" runat="server" OnItemDataBound="rptFares_OnItemDataBound">
                <ItemTemplate>
                    <tr>
                        <td><asp:Literal ID="lTPDescValue" runat="server" /></td>
                        <td><asp:Literal ID="lLineValue" runat="server" /></td>
                        <td><asp:Literal ID="lLineSection" runat="server" /></td>
                        <td><asp:Literal ID="lTimeConnection" runat="server" /></td>
                        <td><asp:Literal ID="lPrice" runat="server" /></td>
                        <td><asp:Literal ID="lTimeoutFare" runat="server" /></td>
                        <td><asp:TextBox ID="txtPrice" runat="server" /></td>
                        <td><asp:TextBox ID="txtStartDate" runat="server" /></td>
                        <td><asp:TextBox ID="txtTimeConnection" runat="server" /></td>
                        <td><asp:TextBox ID="txtTimeoutFare" runat="server" />
                            <span style="display:none"><asp:Literal ID="lLCO_IDValue" runat="server" /> <asp:Literal ID="lLD_IDDestValue" runat="server" />
                            <asp:Literal ID="lLS_IDDestValue" runat="server" /> <asp:Literal ID="lEntityDestValue" runat="server" />
                            <asp:Literal ID="lPRV_IDDestValue" runat="server" /></span></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <asp:Button ID="btnInsertFare" runat="server" Text="Save fares" OnClick="btnInsertFare_Click" />
    </div>
</asp:Content>
