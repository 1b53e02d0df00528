<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.TranspProviderStoreXScheduleTimeLimitsForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="fdsFilterArea" runat="server">
    <asp:HiddenField ID="hidTpsStlId" runat="server" />
    <asp:HiddenField ID="hidTpsId" runat="server" />
    <p id="pScheduleTimeLimits" runat="server"><asp:Literal ID="litScheduleTimeLimits" runat="server" Text="Time limit" />
    <asp:DropDownList ID="ddlScheduleTimeLimits" runat="server"></asp:DropDownList></p>
    <p id="pScheduledHoursGroup" runat="server"><asp:Literal ID="litScheduledHoursGroup" runat="server" Text="Hours group" />
    <asp:DropDownList ID="ddlScheduledHoursGroup" runat="server"></asp:DropDownList></p>
    <asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <asp:Button ID="btnUpate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
    </div>
    <asp:GridView ID="grdTpsXScheduleTimeLimits" runat="server" AutoGenerateColumns="false" OnRowCommand="grdTpsXScheduleTimeLimits_RowCommand" OnRowDataBound="grdTpsXScheduleTimeLimits_RowDataBound">
      <Columns>
        <asp:BoundField DataField="STL_DESC" HeaderText="Time limit" />
        <asp:BoundField DataField="SHOG_DESC" HeaderText="Hours group" />
        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" CommandName="EditRow" CommandArgument='<%# Eval("TPSSTL_ID") + ";" + Eval("STL_ID") + ";" + Eval("SHOG_ID") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" AlternateText="Delete" CommandName="DeleteRow" CommandArgument='<%# Eval("TPSSTL_ID") %>' /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
