<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenPopUpMaster.Master" Inherits="SearchPopup" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="litTitle" runat="server" />
    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" />
    <asp:Literal ID="litCode" runat="server" />
    <asp:TextBox ID="txtCode" runat="server" />
    <asp:Literal ID="litDescription" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:GridView ID="grdProvider" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdProvider_RowDataBound" OnRowCommand="grdProvider_RowCommand">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imgSelect" runat="server" CommandName="SelectRow" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="ID" />
            <asp:BoundField DataField="DESCRIPTION_SHORT" Visible="false" />
            <asp:BoundField DataField="DESCRIPTION" />
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="Fieldset1" runat="server"></div>
</asp:Content>
