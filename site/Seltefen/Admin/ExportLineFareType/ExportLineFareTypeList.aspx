<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.ExportLineFareTypeList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <input type="hidden" id="hidIntegrationOrigDrop" runat="server" />
    <asp:Button ID="btnInsertPassageType" runat="server" />
    <asp:Label ID="litAll" runat="server" />
    <asp:Label ID="litLine" runat="server" />
    <asp:Label ID="litGroupLine" runat="server" />
    <asp:Literal ID="litDestinationLine" runat="server" />
    <asp:DropDownList ID="ddlDestinationLine" runat="server"></asp:DropDownList>
    <asp:Label ID="lblIntegrationOrig" runat="server" />
    <asp:DropDownList ID="ddlIntegrationOriginLine" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlIntegrationOriginLineGroups" runat="server"></asp:DropDownList>
    <asp:Literal ID="litSessionIn" runat="server" />
    <asp:TextBox ID="txtSessionIn" runat="server" />
    <asp:Literal ID="litBilletType" runat="server" />
    <asp:TextBox ID="txtBilletType" runat="server" />
    <asp:Literal ID="litSessionOut" runat="server" />
    <asp:TextBox ID="txtSessionOut" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
    <asp:GridView ID="grdExportLineFareType" runat="server" AutoGenerateColumns="true" OnRowCommand="grdExportLineFareType_RowCommand" OnRowDataBound="grdExportLineFareType_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:HiddenField ID="hidRowId" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
