<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ImagesForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:HiddenField ID="hidUsedImageOrders" runat="server" />
<asp:HiddenField ID="hidImageFilePath" runat="server" />
<asp:Literal ID="litID" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:Literal ID="litImageType" runat="server" />
<asp:DropDownList ID="ddlImageType" runat="server" />
<asp:Literal ID="litDescription" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:Literal ID="litChangeTime" runat="server" />
<asp:TextBox ID="txtChangeTime" runat="server" />
<asp:Literal ID="litStatus" runat="server" />
<asp:DropDownList ID="ddlStatus" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
<asp:Literal ID="litTabName" runat="server" />
<asp:Literal ID="litImageOrder" runat="server" />
<asp:TextBox ID="txtImageOrder" runat="server" />
<asp:Button ID="btnSaveImage" runat="server" Text="SaveImage" OnClick="btnSaveImage_Click" />
<asp:Button ID="btnClearImage" runat="server" Text="ClearImage" OnClick="btnClearImage_Click" />
<asp:GridView ID="grdImages" runat="server" AutoGenerateColumns="true" OnRowCommand="grdImages_RowCommand" OnRowDataBound="grdImages_RowDataBound" />
<fieldset id="fdsImages" runat="server"></fieldset>
<asp:Panel ID="pnlTabs" runat="server" />
<fieldset id="fdsMainForm" runat="server"></fieldset>
</asp:Content>
