<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.FingerConfigForm" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <a id="topMessage" runat="server"></a>
    <asp:Literal ID="litEquipType" runat="server" />
    <asp:DropDownList ID="ddlEquipamentType" runat="server" OnSelectedIndexChanged="ddlEquipamentType_SelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <a id="EquipmentInfo" runat="server"></a>
    <asp:HiddenField ID="hdnOptical" runat="server" />
    <asp:HiddenField ID="hdnThermical" runat="server" />
    <asp:Literal ID="litNumberUtil" runat="server" />
    <input type="text" id="txtNumberUtil" runat="server" />
    <asp:Literal ID="litNumberFingerText" runat="server" />
    <asp:Literal ID="lilInsertApp" runat="server" />
    <input type="text" id="txtApplication" runat="server" />
    <asp:Button ID="btnInsertApp" runat="server" OnClick="btnInsertApp_Click" />
    <asp:GridView ID="grdApplicationFinger" runat="server" OnRowCommand="grdApplicationFinger_RowCommand" OnRowDataBound="grdApplicationFinger_RowDataBound"></asp:GridView>
    <asp:Button ID="btnNewPrecision" runat="server" />
    <asp:Repeater ID="parentRepeater" runat="server" OnItemDataBound="parentRepeater_ItemDataBound" OnItemCommand="parentRepeater_ItemCommand"></asp:Repeater>
    <asp:Button ID="btnGenerateFiles" runat="server" OnClick="btnGenerateFiles_Click" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
