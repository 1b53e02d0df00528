<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.Pos_DeviceConditions_Form" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="lblID" runat="server" />
    <asp:TextBox ID="txtID" runat="server" />
    <asp:Literal ID="lblBin" runat="server" />
    <asp:TextBox ID="txtBin" runat="server" />
    <asp:ImageButton ID="imgbtnBinUp" runat="server" OnClick="imgbtnBinUp_Click" />
    <asp:ImageButton ID="imgbtnBinDown" runat="server" OnClick="imgbtnBinDown_Click" />
    <asp:Literal ID="lblDescription" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="lblStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="lblDeviceType" runat="server" />
    <asp:DropDownList ID="ddlDeviceType" runat="server"></asp:DropDownList>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <div id="divProducts" runat="server"></div>
    <asp:Panel ID="pnlDevices" runat="server">
    <asp:ListBox ID="lstDevices" runat="server"></asp:ListBox>
    <asp:ImageButton ID="btnInsertSelected" runat="server" OnClick="btnInsertSelected_Click" />
    <asp:ImageButton ID="btnInsertAll" runat="server" OnClick="btnInsertAll_Click" />
    <asp:ImageButton ID="btnRemoveAll" runat="server" OnClick="btnRemoveAll_Click" />
    <asp:ImageButton ID="btnRemoveSelected" runat="server" OnClick="btnRemoveSelected_Click" />
    <asp:ListBox ID="lstDeviceSelected" runat="server"></asp:ListBox>
    </asp:Panel>
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
