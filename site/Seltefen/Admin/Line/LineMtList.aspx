<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineMtList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnInsertLines" runat="server" OnClick="btnInsertLines_OnClick" />
    <asp:Literal ID="litID" runat="server" />
    <asp:TextBox ID="txtID" runat="server" />
    <asp:Literal ID="litBasicDesc" runat="server" />
    <asp:TextBox ID="txtBasicDesc" runat="server" />
    <asp:Literal ID="litDesc" runat="server" />
    <asp:TextBox ID="txtDesc" runat="server" />
    <asp:Literal ID="litLineTypes" runat="server" />
    <asp:DropDownList ID="ddlLineTypes" runat="server"></asp:DropDownList>
    <asp:Literal ID="litLocation" runat="server" />
    <asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList>
    <asp:Literal ID="litRoute" runat="server" />
    <asp:TextBox ID="txtRoute" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="litScope" runat="server" />
    <asp:DropDownList ID="ddlScope" runat="server"></asp:DropDownList>
    <asp:Literal ID="litSection" runat="server" />
    <asp:DropDownList ID="ddlSection" runat="server"></asp:DropDownList>
    <asp:Literal ID="litEmission" runat="server" />
    <asp:DropDownList ID="ddlEmission" runat="server"></asp:DropDownList>
    <asp:Literal ID="litExternalCode" runat="server" />
    <asp:TextBox ID="txtExternalCode" runat="server" />
    <asp:Literal ID="litLinesGroupValidator" runat="server" />
    <asp:DropDownList ID="ddlLinesGroupValidator" runat="server"></asp:DropDownList>
    <asp:Literal ID="litGroupLineIntegration" runat="server" />
    <asp:DropDownList ID="ddlGroupLineIntegration" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_OnClick" />
    <asp:GridView ID="grdLines" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdLines_RowDataBound"></asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
