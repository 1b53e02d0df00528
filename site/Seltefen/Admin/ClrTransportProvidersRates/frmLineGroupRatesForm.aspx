<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.frmLineGroupRatesForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hidTP_ID" runat="server" />
<input type="hidden" id="hidLGRM_ID" runat="server" />
<input type="hidden" id="hidTPR_ID" runat="server" />
<input type="hidden" id="hidFlTabLineVisible" runat="server" />
<asp:Literal ID="litTranportProvider" runat="server" />
<asp:Literal ID="litDescTranportProvider" runat="server" />
<asp:Literal ID="litId" runat="server" />
<asp:TextBox ID="txtId" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litValidity" runat="server" />
<asp:Literal ID="litTabLine" runat="server" />
<asp:Literal ID="litStartDate" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:Literal ID="litEndDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:Literal ID="litValuePercent" runat="server" />
<asp:TextBox ID="txtValuePercent" runat="server" />
<asp:Button ID="btnInsertValidity" runat="server" OnClick="btnInsertValidity_Click" Text="InsertValidity" />
<asp:GridView ID="grdValidity" runat="server" AutoGenerateColumns="false" OnRowCommand="grdValidity_RowCommand" OnRowDataBound="grdValidity_RowDataBound">
  <Columns>
    <asp:BoundField DataField="LGRV_ID" HeaderText="Code" />
    <asp:BoundField DataField="LGRV_RATEPERCENT" HeaderText="Rate" />
    <asp:BoundField DataField="LGRV_STARTDATE" HeaderText="Start date" />
    <asp:BoundField DataField="LGRV_ENDDATE" HeaderText="End date" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DataItemIndex %>' AlternateText="Inactivate" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<fieldset id="Fieldset1" runat="server"></fieldset>
<asp:Literal ID="litLine" runat="server" />
<asp:DropDownList ID="ddlLine" runat="server" />
<asp:Button ID="btnInsertLine" runat="server" OnClick="btnInsertLine_Click" Text="InsertLine" />
<asp:GridView ID="grdLine" runat="server" AutoGenerateColumns="false" OnRowCommand="grdLine_RowCommand" OnRowDataBound="grdLine_RowDataBound">
  <Columns>
    <asp:BoundField DataField="LM_ID" HeaderText="Line" />
    <asp:BoundField DataField="LM_DESC" HeaderText="Description" />
    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DataItemIndex %>' AlternateText="Inactivate" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<fieldset id="Fieldset2" runat="server"></fieldset>
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
<fieldset id="fdsGroupLines_Ins" runat="server"></fieldset>
</asp:Content>
