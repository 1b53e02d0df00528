<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_SectionSearch_popup" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:GridView ID="grdSectionSearch" runat="server"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnSelect" runat="server" OnClick="btnSelect_Click" />
    <asp:HiddenField ID="hidLD_ID" runat="server" />
    <asp:HiddenField ID="hidPDLD_ID" runat="server" />
    <asp:HiddenField ID="hidPD_CODE" runat="server" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
