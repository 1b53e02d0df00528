<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.FingerConfigForm" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <a id="topMessage" runat="server"></a>
    <asp:Literal ID="litEquipType" runat="server" Text="Equipment type" />
    <asp:DropDownList ID="ddlEquipamentType" runat="server" OnSelectedIndexChanged="ddlEquipamentType_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <a id="EquipmentInfo" runat="server"></a>
    <asp:HiddenField ID="hdnOptical" runat="server" />
    <asp:HiddenField ID="hdnThermical" runat="server" />
    <asp:Literal ID="litNumberUtil" runat="server" Text="Tries" />
    <input type="text" id="txtNumberUtil" runat="server" />
    <asp:Literal ID="litNumberFingerText" runat="server" />
    <asp:Literal ID="lilInsertApp" runat="server" Text="Application" />
    <%-- The applications pop-up writes "code - name" into txtApplication; Insert adds it to the grid. --%>
    <input type="text" id="txtApplication" runat="server" />
    <a href="#" onclick="window.open('../Admin/Application/ApplicationsList.aspx', 'Applications', 'width=600,height=400,scrollbars=yes'); return false;">Search</a>
    <asp:Button ID="btnInsertApp" runat="server" Text="Insert" OnClick="btnInsertApp_Click" />
    <%-- Cell 0 is the application id the save, insert and delete read. --%>
    <asp:GridView ID="grdApplicationFinger" runat="server" AutoGenerateColumns="false" OnRowCommand="grdApplicationFinger_RowCommand" OnRowDataBound="grdApplicationFinger_RowDataBound">
        <Columns>
            <asp:BoundField DataField="APP_ID" HeaderText="Id" />
            <asp:BoundField DataField="APP_DESCSHORT" HeaderText="Application" />
            <asp:TemplateField HeaderText="Random fingers"><ItemTemplate>
                <input type="checkbox" id="chkNumberFinger" runat="server" />
                <asp:TextBox ID="txtNumberFingers" runat="server" />
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Request fingerprint"><ItemTemplate>
                <input type="checkbox" id="chkSolicitFinger" runat="server" />
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate>
                <asp:ImageButton ID="imgDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("APP_ID") %>' AlternateText="Delete" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnNewPrecision" runat="server" Text="New accuracy" OnClick="btnNewPrecision_Click1" />
    <%-- The active accuracy settings, each with its active details (relation "myrelation"); no footer
         template, as ItemDataBound looks for imgDelete in every item but the header. --%>
    <table>
    <asp:Repeater ID="parentRepeater" runat="server" OnItemDataBound="parentRepeater_ItemDataBound" OnItemCommand="parentRepeater_ItemCommand">
        <HeaderTemplate><tr><th></th><th>Id</th><th>Description</th><th>Min. tries</th><th>Register / request accuracy</th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><asp:ImageButton ID="imgEdit" runat="server" CommandName="EditCommand" CommandArgument='<%# Eval("FPAM_ID") %>' AlternateText="Edit" />
                    <asp:ImageButton ID="imgDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("FPAM_ID") %>' AlternateText="Delete" /></td>
                <td><%# Eval("FPAM_ID") %></td>
                <td><%# Eval("FPAM_DESC") %></td>
                <td><%# Eval("FPAM_QTYMINRETRY") %></td>
                <td><asp:Repeater ID="childRepeater" runat="server" DataSource='<%# ((DataRowView)Container.DataItem).CreateChildView("myrelation") %>'>
                    <ItemTemplate><div><%# Eval("FPAD_REGISTERACCURACY") %> / <%# Eval("FPAD_REQUESTACCURACY") %></div></ItemTemplate>
                </asp:Repeater></td>
            </tr>
        </ItemTemplate>
    </asp:Repeater>
    </table>
    <asp:Button ID="btnGenerateFiles" runat="server" Text="Generate files" OnClick="btnGenerateFiles_Click" />
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <script type="text/javascript">
        // A row's random-finger box enables its count (RowDataBound sets the onclick).
        function EnableText(pTextId, pCheckId) { document.getElementById(pTextId).disabled = !document.getElementById(pCheckId).checked; }
    </script>
</asp:Content>
