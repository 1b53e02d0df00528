<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.TranspProviderStoreXScheduleTimeLimitsForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidTpsStlId" runat="server" />
    <asp:HiddenField ID="hidTpsId" runat="server" />
    <asp:Literal ID="litScheduleTimeLimits" runat="server" />
    <asp:DropDownList ID="ddlScheduleTimeLimits" runat="server"></asp:DropDownList>
    <div id="pScheduleTimeLimits" runat="server"></div>
    <asp:Literal ID="litScheduledHoursGroup" runat="server" />
    <asp:DropDownList ID="ddlScheduledHoursGroup" runat="server"></asp:DropDownList>
    <div id="pScheduledHoursGroup" runat="server"></div>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:Button ID="btnUpate" runat="server" />
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
    <asp:GridView ID="grdTpsXScheduleTimeLimits" runat="server" AutoGenerateColumns="true" OnRowCommand="grdTpsXScheduleTimeLimits_RowCommand" OnRowDataBound="grdTpsXScheduleTimeLimits_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:ImageButton ID="imbDelete" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsFilterArea" runat="server"></div>
</asp:Content>
