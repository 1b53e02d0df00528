<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.TransportProviderStoreScheduleHoursDaysForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidTsHdId" runat="server" />
    <asp:HiddenField ID="hidTpsId" runat="server" />
    <asp:Literal ID="litTpsHoursDaysDate" runat="server" />
    <asp:TextBox ID="txtTpsHoursDaysDate" runat="server" />
    <asp:Label ID="lblTpsHoursDaysDate_Rqd" runat="server" />
    <div id="pTpsHoursDaysDate" runat="server"></div>
    <asp:Literal ID="litScheduledHoursGroup" runat="server" />
    <asp:DropDownList ID="ddlScheduledHoursGroup" runat="server"></asp:DropDownList>
    <div id="pScheduledHoursGroup" runat="server"></div>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
    <asp:Button ID="btnUpate" runat="server" />
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
    <asp:GridView ID="grdTpsScheduleHoursDays" runat="server" AutoGenerateColumns="true" OnRowCommand="grdTpsScheduleHoursDays_RowCommand" OnRowDataBound="grdTpsScheduleHoursDays_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:ImageButton ID="imbDelete" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsFilterArea" runat="server"></div>
</asp:Content>
