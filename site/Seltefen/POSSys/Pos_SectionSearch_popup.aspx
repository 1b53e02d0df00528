<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_SectionSearch_popup" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <fieldset id="fdsMainForm" runat="server">
    <asp:GridView ID="grdSectionSearch" runat="server" AutoGenerateColumns="false" DataKeyNames="LD_ID,ROWID" OnRowDataBound="grdSectionSearch_DataBound">
      <Columns>
        <asp:BoundField DataField="Section" HeaderText="Section" />
        <asp:TemplateField>
          <HeaderTemplate><asp:CheckBox ID="chkSelectAllGone" runat="server" Text="Ida" /></HeaderTemplate>
          <ItemTemplate><asp:CheckBox ID="chkSelectGone" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField>
          <HeaderTemplate><asp:CheckBox ID="chkSelectAllBack" runat="server" Text="Volta" /></HeaderTemplate>
          <ItemTemplate><asp:CheckBox ID="chkSelectBack" runat="server" /></ItemTemplate>
        </asp:TemplateField>
      </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnSelect" runat="server" Text="Select" OnClick="btnSelect_Click" />
    <asp:HiddenField ID="hidLD_ID" runat="server" />
    <asp:HiddenField ID="hidPDLD_ID" runat="server" />
    <asp:HiddenField ID="hidPD_CODE" runat="server" />
    </fieldset>
</asp:Content>
