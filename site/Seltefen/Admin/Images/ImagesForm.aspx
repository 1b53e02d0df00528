<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ImagesForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidRowEditId" runat="server" />
<asp:HiddenField ID="hidUsedImageOrders" runat="server" />
<asp:HiddenField ID="hidImageFilePath" runat="server" />
<fieldset id="fdsMainForm" runat="server">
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
</fieldset>
<asp:Panel ID="pnlTabs" runat="server">
<asp:Literal ID="litTabName" runat="server" />
<fieldset id="fdsImages" runat="server">
<asp:Literal ID="litImageOrder" runat="server" />
<asp:TextBox ID="txtImageOrder" runat="server" />
<asp:Button ID="btnSaveImage" runat="server" Text="SaveImage" OnClick="btnSaveImage_Click" />
<asp:Button ID="btnClearImage" runat="server" Text="ClearImage" OnClick="btnClearImage_Click" />
<asp:GridView ID="grdImages" runat="server" AutoGenerateColumns="false" OnRowCommand="grdImages_RowCommand" OnRowDataBound="grdImages_RowDataBound">
  <Columns>
    <asp:BoundField DataField="IMGDT_ORDER" HeaderText="Order" />
    <asp:BoundField DataField="IMGDT_FILENAME" HeaderText="File" />
    <asp:BoundField DataField="IMGDT_SIZE" HeaderText="Size" />
    <asp:TemplateField>
      <ItemTemplate>
        <asp:HiddenField ID="hidRowId" runat="server" Value='<%# Eval("IMGDT_ID") %>' />
        <asp:ImageButton ID="imbStatus" runat="server" CommandName="UpdateStatus" CommandArgument='<%# Container.DataItemIndex %>' />
      </ItemTemplate>
    </asp:TemplateField>
  </Columns>
</asp:GridView>
</fieldset>
</asp:Panel>
</asp:Content>
