<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineMtForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:HiddenField ID="hidLineDetailsID" runat="server" />
    <asp:HiddenField ID="hidLineDetailFrequencyID" runat="server" />
    <asp:HiddenField ID="hidListProvidersSel" runat="server" />
    <asp:HiddenField ID="hidSaveLineDetailFrequencyInsertText" runat="server" />
    <asp:HiddenField ID="hidSaveLineDetailInsertText" runat="server" />
    <asp:HiddenField ID="hidTabIndex" runat="server" />
    <asp:HiddenField ID="hidAction" runat="server" />
    <asp:HiddenField ID="hidTab" runat="server" />
    <asp:HiddenField ID="hidQtyMaxSelectedPermissionList" runat="server" />
    <div id="fdsMainForm" runat="server">
    <asp:Literal ID="litBasicDescription" runat="server" Text="Short description" />
    <asp:TextBox ID="txtBasicDescription" runat="server" />
    <asp:Literal ID="litDescription" runat="server" Text="Description" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litLineType" runat="server" Text="Type" />
    <asp:DropDownList ID="ddlLineType" runat="server"></asp:DropDownList>
    <asp:Literal ID="litLocation" runat="server" Text="Location" />
    <asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList>
    <asp:Literal ID="litRoute" runat="server" Text="Route" />
    <asp:TextBox ID="txtRoute" runat="server" />
    <asp:Literal ID="litStatus" runat="server" Text="Status" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="litScope" runat="server" Text="Scope" />
    <asp:DropDownList ID="ddlScope" runat="server"></asp:DropDownList>
    <asp:Literal ID="litSection" runat="server" Text="Section" />
    <asp:DropDownList ID="ddlSection" runat="server"></asp:DropDownList>
    <asp:Literal ID="litIssuer" runat="server" Text="Issuer" />
    <asp:DropDownList ID="ddlIssuer" runat="server"></asp:DropDownList>
    <asp:Literal ID="litExtCode" runat="server" Text="External code" />
    <asp:TextBox ID="txtExtCode" runat="server" />
    <asp:Literal ID="litLineGroupValidator" runat="server" Text="Validator line group" />
    <asp:DropDownList ID="ddlLineGroupValidator" runat="server"></asp:DropDownList>
    <asp:Literal ID="litLineGroupIntegration" runat="server" Text="Integration line group" />
    <asp:DropDownList ID="ddlLineGroupIntegration" runat="server"></asp:DropDownList>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="Back" OnClick="btnCancel_Click" />
    </div>
    <%-- Shown once the line has an id: its variants, their frequencies and its operators. --%>
    <div id="tabs" runat="server">
        <asp:Literal ID="litDescriptionLineDetails" runat="server" Text="Variants" />
        <%-- grdLineDetails_RowDataBound relabels cell 5, the status. --%>
        <asp:GridView ID="grdLineDetails" runat="server" AutoGenerateColumns="false" OnRowCommand="grdLineDetails_RowCommand" OnRowDataBound="grdLineDetails_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate>
                    <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("LD_ID") %>' />
                    <asp:LinkButton ID="lnkEdit" runat="server" CommandName="EditLineDetails" CommandArgument='<%# Container.DataItemIndex %>' Text="Edit" />
                </ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="LD_ID" HeaderText="Id" />
                <asp:BoundField DataField="LD_DESCSHORT" HeaderText="Line" />
                <asp:BoundField DataField="LD_DESC" HeaderText="Description" />
                <asp:BoundField DataField="LD_SECTIONSQTY" HeaderText="Sections" />
                <asp:BoundField DataField="LD_STATUS" HeaderText="Status" />
            </Columns>
        </asp:GridView>
        <uc:Paging ID="Wuc_Paginacao1" runat="server" />
        <asp:Button ID="btnNewLineDetails" runat="server" Text="New variant" OnClientClick="return NewLineDetails();" />
        <div id="divDetailID" runat="server">
            <asp:Literal ID="litLM_ID" runat="server" Text="Line" />
            <asp:TextBox ID="txtLM_ID" runat="server" ReadOnly="true" />
            <asp:Literal ID="litLD_ID" runat="server" Text="Variant" />
            <asp:TextBox ID="txtLD_ID" runat="server" ReadOnly="true" />
        </div>
        <asp:Literal ID="litLine" runat="server" Text="Line" />
        <asp:TextBox ID="txtLine" runat="server" />
        <asp:Literal ID="litLineDetailType" runat="server" Text="Type" />
        <asp:DropDownList ID="ddlLineDetailType" runat="server"></asp:DropDownList>
        <asp:Literal ID="litLineDetailDescription" runat="server" Text="Description" />
        <asp:TextBox ID="txtLineDetailDescription" runat="server" />
        <asp:Literal ID="litLineDetailStatus" runat="server" Text="Status" />
        <asp:DropDownList ID="ddlLineDetailStatus" runat="server"></asp:DropDownList>
        <asp:Literal ID="litDistanceOutward" runat="server" Text="Distance outward" />
        <asp:TextBox ID="txtDistanceOutward" runat="server" />
        <asp:Literal ID="litDistanceBackward" runat="server" Text="Distance backward" />
        <asp:TextBox ID="txtDistanceBackward" runat="server" />
        <asp:Literal ID="litTPIntCode" runat="server" Text="Operator's code" />
        <asp:TextBox ID="txtTPIntCode" runat="server" />
        <asp:Literal ID="litSectionQty" runat="server" Text="Sections" />
        <asp:TextBox ID="txtSectionQty" runat="server" />
        <asp:Literal ID="litLineDetailScope" runat="server" Text="Scope" />
        <asp:DropDownList ID="ddlLineDetailScope" runat="server"></asp:DropDownList>
        <asp:Literal ID="litLineDetailExtCode" runat="server" Text="External code" />
        <asp:TextBox ID="txtLineDetailExtCode" runat="server" />
        <asp:Literal ID="litPBMultFact" runat="server" Text="Multiplying factor" />
        <asp:TextBox ID="txtPBMultFact" runat="server" />
        <asp:Button ID="btnSaveLineDetails" runat="server" OnClick="btnSaveLineDetails_Click" />
        <asp:Button ID="btnCancelLineDetails" runat="server" Text="Cancel" OnClientClick="return NewLineDetails();" />
        <div id="LineDetailFrequencyTab" runat="server">
            <asp:Literal ID="litLineDetailFrequency" runat="server" Text="Frequencies" />
            <asp:Literal ID="litFrequencyType" runat="server" Text="Type" />
            <asp:DropDownList ID="ddlFrequencyType" runat="server"></asp:DropDownList>
            <asp:Literal ID="litStartDate" runat="server" Text="Start (HH:mm)" />
            <asp:TextBox ID="txtStartDate" runat="server" />
            <asp:Literal ID="litEndDate" runat="server" Text="End (HH:mm)" />
            <asp:TextBox ID="txtEndDate" runat="server" />
            <asp:Literal ID="litFrequency" runat="server" Text="Vehicles" />
            <asp:TextBox ID="txtFrequency" runat="server" />
            <div id="divFrequencyStatus" runat="server">
                <asp:Literal ID="litFrequencyStatus" runat="server" Text="Status" />
                <asp:DropDownList ID="ddlFrequencyStatus" runat="server"></asp:DropDownList>
            </div>
            <asp:Button ID="btnLineDetailFrequencySave" runat="server" OnClick="btnLineDetailFrequencySave_Click" />
            <asp:Button ID="btnLineDetailFrequencyCancel" runat="server" Text="Cancel" OnClientClick="return NewLineDetailFrequency();" />
            <%-- grdLineDetailFrequency_RowDataBound writes the times into cells 1 and 2. --%>
            <asp:GridView ID="grdLineDetailFrequency" runat="server" AutoGenerateColumns="false" OnRowCommand="grdLineDetailFrequency_RowCommand" OnRowDataBound="grdLineDetailFrequency_RowDataBound">
                <Columns>
                    <asp:TemplateField><ItemTemplate>
                        <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("LDF_ID") %>' />
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="EditLineDetailFrequency" CommandArgument='<%# Container.DataItemIndex %>' Text="Edit" />
                    </ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="LDF_TIMESTART" HeaderText="Start" />
                    <asp:BoundField DataField="LDF_TIMEEND" HeaderText="End" />
                    <asp:BoundField DataField="LDF_VEHICLEQTY" HeaderText="Vehicles" />
                </Columns>
            </asp:GridView>
            <uc:Paging ID="Wuc_paginacao_Frequency" runat="server" />
        </div>
        <%-- The operators of the line: the ids of the chosen list go to hidListProvidersSel, ";" between them. --%>
        <asp:Literal ID="litProvider" runat="server" Text="Operators" />
        <asp:Literal ID="litAvailableProvider" runat="server" Text="Available" />
        <asp:ListBox ID="lstAllProvider" runat="server" SelectionMode="Multiple"></asp:ListBox>
        <input type="button" value="&gt;" onclick="MoveProviders('lstAllProvider', 'lstInsProvider')" />
        <input type="button" value="&lt;" onclick="MoveProviders('lstInsProvider', 'lstAllProvider')" />
        <asp:Literal ID="litSelectedProvider" runat="server" Text="Chosen" />
        <asp:ListBox ID="lstInsProvider" runat="server" SelectionMode="Multiple"></asp:ListBox>
        <asp:Button ID="btnSaveTransportProvider" runat="server" Text="Save operators" OnClick="btnSaveTransportProviderxLineMt" OnClientClick="return KeepProviders();" />
    </div>
    <script type="text/javascript">
        // New variant / Cancel: the variant's fields emptied for a new one (the frequencies belong to a saved variant);
        // Cancel of a frequency: its fields emptied for a new one. The save buttons take their insert text back.
        function Field(pId) { return document.getElementById('<%= hidRowEditId.ClientID %>'.replace('hidRowEditId', pId)); }
        function Empty(pIds) { for (var i = 0; i < pIds.length; i++) { var l = Field(pIds[i]); if (l.tagName == 'SELECT') l.selectedIndex = 0; else l.value = ''; } }
        function NewLineDetails() {
            Empty(['hidLineDetailsID', 'txtLM_ID', 'txtLD_ID', 'txtLine', 'ddlLineDetailType', 'txtLineDetailDescription', 'txtDistanceOutward',
                'txtDistanceBackward', 'txtTPIntCode', 'txtSectionQty', 'ddlLineDetailScope', 'txtLineDetailExtCode', 'txtPBMultFact']);
            Field('btnSaveLineDetails').value = Field('hidSaveLineDetailInsertText').value;
            Field('LineDetailFrequencyTab').style.display = 'none';
            Field('divDetailID').style.display = 'none';
            return false;
        }
        function NewLineDetailFrequency() {
            Empty(['hidLineDetailFrequencyID', 'ddlFrequencyType', 'txtStartDate', 'txtEndDate', 'txtFrequency']);
            Field('btnLineDetailFrequencySave').value = Field('hidSaveLineDetailFrequencyInsertText').value;
            Field('divFrequencyStatus').style.display = 'none';
            Field('btnLineDetailFrequencyCancel').style.display = 'none';
            return false;
        }
        function ProviderList(pId) { return Field(pId); }
        function MoveProviders(pFrom, pTo) {
            var lFrom = ProviderList(pFrom), lTo = ProviderList(pTo);
            var lMoved = [];
            for (var i = 0; i < lFrom.options.length; i++) if (lFrom.options[i].selected) lMoved.push(lFrom.options[i]);
            for (var j = 0; j < lMoved.length; j++) { lMoved[j].selected = false; lTo.appendChild(lMoved[j]); }
        }
        function KeepProviders() {
            var lChosen = ProviderList('lstInsProvider'), lIds = [];
            for (var i = 0; i < lChosen.options.length; i++) { lChosen.options[i].selected = false; lIds.push(lChosen.options[i].value); }
            document.getElementById('<%= hidListProvidersSel.ClientID %>').value = lIds.join(';');
            return true;
        }
        window.addEventListener('load', function () {
            var lAll = ProviderList('lstAllProvider');
            if (!lAll) return;
            var lIds = ';' + document.getElementById('<%= hidListProvidersSel.ClientID %>').value + ';';
            for (var i = 0; i < lAll.options.length; i++) lAll.options[i].selected = lIds.indexOf(';' + lAll.options[i].value + ';') >= 0;
            MoveProviders('lstAllProvider', 'lstInsProvider');
        });
    </script>
</asp:Content>
