<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ValidatorDisplayForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="button" id="btnSave" runat="server" />
<asp:DropDownList ID="ddlBackgroundImage" runat="server" />
<asp:DropDownList ID="ddlConfig" runat="server" />
<asp:DropDownList ID="ddlConfigDtDispFont" runat="server" />
<asp:HiddenField ID="hidConfigs" runat="server" />
<asp:HiddenField ID="hidDsFontDefault" runat="server" />
<asp:HiddenField ID="hidIdFontDefault" runat="server" />
<asp:HiddenField ID="hidRowId" runat="server" />
<asp:TextBox ID="txtDesc" runat="server" />
<asp:TextBox ID="txtId" runat="server" />
<select id="SelDynamicField" runat="server"></select>
</asp:Content>
