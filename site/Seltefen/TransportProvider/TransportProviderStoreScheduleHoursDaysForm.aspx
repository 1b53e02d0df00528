<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.TransportProviderStoreScheduleHoursDaysForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="fdsFilterArea" runat="server">
    <asp:HiddenField ID="hidTsHdId" runat="server" />
    <asp:HiddenField ID="hidTpsId" runat="server" />
    <p id="pTpsHoursDaysDate" runat="server"><asp:Literal ID="litTpsHoursDaysDate" runat="server" Text="Date" />
    <asp:TextBox ID="txtTpsHoursDaysDate" runat="server" /><asp:Label ID="lblTpsHoursDaysDate_Rqd" runat="server" Text="*" /></p>
    <p id="pScheduledHoursGroup" runat="server"><asp:Literal ID="litScheduledHoursGroup" runat="server" Text="Hours group" />
    <asp:DropDownList ID="ddlScheduledHoursGroup" runat="server"></asp:DropDownList></p>
    <asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <asp:Button ID="btnUpate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
    </div>
    <asp:GridView ID="grdTpsScheduleHoursDays" runat="server" AutoGenerateColumns="false" OnRowCommand="grdTpsScheduleHoursDays_RowCommand" OnRowDataBound="grdTpsScheduleHoursDays_RowDataBound">
      <Columns>
        <asp:BoundField DataField="TSHD_DATE" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
        <asp:BoundField DataField="SHOG_DESC" HeaderText="Hours group" />
        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" CommandName="EditRow" CommandArgument='<%# Eval("TSHD_ID") + ";" + Eval("TSHD_DATE") + ";" + Eval("SHOG_ID") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" AlternateText="Delete" CommandName="DeleteRow" CommandArgument='<%# Eval("TSHD_ID") %>' /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
