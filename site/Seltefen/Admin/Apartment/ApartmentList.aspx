<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="ApartmentList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:DropDownList ID="ddlCondominium" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlFreightage" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:GridView ID="grdApartment" runat="server" OnRowCommand="grdApartment_RowCommand" OnRowDataBound="grdApartment_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidRowId" runat="server" /><asp:HiddenField ID="hidStatus" runat="server" /><asp:ImageButton ID="imbStatus" runat="server" /><asp:ImageButton ID="btnAlter" runat="server" /></ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <asp:TextBox ID="txtIdentification" runat="server" />
    <asp:TextBox ID="txtNumber" runat="server" />
    <asp:TextBox ID="txtRGI" runat="server" />
    <asp:Button ID="btnResearch" runat="server" OnClick="btnResearch_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
</asp:Content>
