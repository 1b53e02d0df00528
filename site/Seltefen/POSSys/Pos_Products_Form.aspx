<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_Products_Form" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:TextBox ID="txtID" runat="server" ReadOnly="true" />
<asp:TextBox ID="txtShortDescription" runat="server" />
<asp:TextBox ID="txtLongDescription" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:DropDownList ID="ddlGroup" runat="server" />
<asp:DropDownList ID="ddlMainGroup" runat="server" />
<asp:DropDownList ID="ddlCardApplicationAction" runat="server" />
<asp:DropDownList ID="ddlRechargeApplication" runat="server" />
<asp:TextBox ID="txtPrice" runat="server" />
<asp:TextBox ID="txtSellMinValue" runat="server" />
<asp:TextBox ID="txtSellMaxValue" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<asp:Panel ID="pnlTabs" runat="server">
  <fieldset>
  <asp:DropDownList ID="ddlLocation" runat="server" />
  <asp:Button ID="LocationXProducts_btnInsert" runat="server" Text="Insert" OnClick="LocationXProducts_btnInsert_Click" />
  <asp:GridView ID="grdPos_LocationsXProducts" runat="server" AutoGenerateColumns="false" OnRowCommand="LocationXProducts_Interface_grdPos_LocationsXProducts_RowCommand" OnRowDataBound="LocationXProducts_Interface_grdPos_LocationsXProducts_RowDataBound">
    <Columns>
      <asp:BoundField DataField="PP_CODE" HeaderText="Product" />
      <asp:BoundField DataField="PL_CODE" HeaderText="Code" />
      <asp:BoundField DataField="PL_SHORTDESC" HeaderText="Location" />
      <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PL_CODE") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <uc:Paging ID="Wuc_Paginacao" runat="server" />
  <asp:Button ID="LocationXProducts_btnBack" runat="server" Text="Back" OnClick="LocationXProducts_btnBack_Click" />
  </fieldset>
  <fieldset>
  <asp:DropDownList ID="ddlCondition" runat="server" />
  <asp:Button ID="DeviceXCodition_btnInsert" runat="server" Text="Insert" OnClick="DeviceXCodition_btnInsert_Click" />
  <asp:Button ID="DeviceXCodition_btnFilter" runat="server" Text="Filter" OnClick="DeviceXCodition_btnFilter_Click" />
  <asp:GridView ID="grdPos_DeviceXDeviceConditions" runat="server" AutoGenerateColumns="false" OnRowCommand="DeviceXCodition_grdPos_DeviceXDeviceConditions_RowCommand" OnRowDataBound="DeviceXCodition_grdPos_DeviceXDeviceConditions_RowDataBound">
    <Columns>
      <asp:BoundField DataField="PP_CODE" HeaderText="Product" />
      <asp:BoundField DataField="PPC_CODE" HeaderText="Code" />
      <asp:BoundField DataField="PPC_DESCRIPTION" HeaderText="Condition" />
      <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imbDelete" runat="server" CommandName="DeleteRow" CommandArgument='<%# Eval("PPC_CODE") %>' AlternateText="Delete" /></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <uc:Paging ID="Uc_Paginacao1" runat="server" />
  <asp:Button ID="DeviceXCodition_btnBack" runat="server" Text="Back" OnClick="DeviceXCodition_btnBack_Click" />
  </fieldset>
</asp:Panel>
</asp:Content>
