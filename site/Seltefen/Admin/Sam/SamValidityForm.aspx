<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.SamValidityForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<span id="confirmInactive" style="display:none"><asp:Literal ID="litCONFIRMSTATUSCHANGEINACTIVE" runat="server" Text="Inactivate this parameter?" /></span>
<span id="confirmActive" style="display:none"><asp:Literal ID="litCONFIRMSTATUSCHANGEACTIVE" runat="server" Text="Reactivate this parameter?" /></span>
<asp:Literal ID="litMISSINGDATA" runat="server" />
<asp:Literal ID="litNEGATIVEDATA" runat="server" />
<asp:Literal ID="litWARNINGXVALIDITY" runat="server" />
<script type="text/javascript">
  // The status button of a row asks first (1: the row is active and is inactivated, 0: it is reactivated).
  function ConfirmStatusChange(pActive) {
    return window.confirm(document.getElementById(pActive == 1 ? "confirmInactive" : "confirmActive").innerHTML);
  }
</script>
<fieldset id="fdsMainForm" runat="server">
<asp:Literal ID="litSVP_FINALDATE" runat="server" />
<asp:Literal ID="litSVP_STARTDATE" runat="server" />
<asp:TextBox ID="txtSVP_STARTDATE" runat="server" />
<asp:Literal ID="litSVP_QTYDAYSVALIDITY" runat="server" />
<asp:TextBox ID="txtSVP_QTYDAYSVALIDITY" runat="server" />
<asp:Literal ID="litSVP_QTYDAYSWARNING" runat="server" />
<asp:TextBox ID="txtSVP_QTYDAYSWARNING" runat="server" />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnInsert_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</fieldset>
<asp:GridView ID="grdSamValidityParameter" runat="server" AutoGenerateColumns="false" OnRowCommand="grdSamValidityParameter_RowCommand" OnRowDataBound="grdSamValidityParameter_RowDataBound">
  <Columns>
    <asp:BoundField DataField="SVP_ID" HeaderText="Code" />
    <asp:BoundField DataField="SVP_STARTDATE" HeaderText="Start date" />
    <asp:BoundField DataField="SVP_QTYDAYSVALIDITY" HeaderText="Days of validity" />
    <asp:BoundField DataField="SVP_QTYDAYSWARNING" HeaderText="Days of warning" />
    <asp:BoundField DataField="SVP_STATUS" HeaderText="Status" />
    <asp:TemplateField>
      <ItemTemplate>
        <asp:ImageButton ID="btnEdit" runat="server" CommandName="ChangeStatus" />
      </ItemTemplate>
    </asp:TemplateField>
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
</asp:Content>
