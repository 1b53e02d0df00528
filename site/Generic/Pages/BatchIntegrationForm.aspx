<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BatchIntegrationForm" %>
<%@ Register TagPrefix="uc" TagName="Search" Src="~/Controls/uc_Search.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <input type="hidden" id="hidRequestGroup" runat="server" />
    <input type="hidden" id="hidSelectedApplication" runat="server" />
    <input type="hidden" id="hidIntegrationMatrixItemJSONList" runat="server" />
    <input type="hidden" id="hidDescMessageAll" runat="server" />
    <input type="hidden" id="hidMessageNoRecords" runat="server" />
    <asp:DropDownList ID="ddlHiddenApplications" runat="server"></asp:DropDownList>
    <div id="divInstruct" runat="server"></div>
    <uc:Search ID="srcDestinyLine" runat="server" />
    <div id="divDestinyLine" runat="server"></div>
    <asp:Literal ID="litDestinyLineGroups" runat="server" />
    <asp:DropDownList ID="ddlDestinyLineGroups" runat="server"></asp:DropDownList>
    <div id="divDestinyGroupLine" runat="server"></div>
    <asp:Literal ID="litDestinyDirection" runat="server" />
    <asp:DropDownList ID="ddlDestinyDirection" runat="server"></asp:DropDownList>
    <asp:Literal ID="litDestinySection" runat="server" />
    <asp:TextBox ID="txtDestinySection" runat="server" />
    <asp:Literal ID="litDestinySectionExit" runat="server" />
    <asp:TextBox ID="txtDestinySectionExit" runat="server" />
    <asp:Literal ID="litTransportProvider" runat="server" />
    <asp:DropDownList ID="ddlTransportProvider" runat="server"></asp:DropDownList>
    <uc:Search ID="srcOriginLine" runat="server" />
    <div id="divOriginLine" runat="server"></div>
    <asp:Literal ID="litOriginLineGroups" runat="server" />
    <asp:DropDownList ID="ddlOriginLineGroups" runat="server"></asp:DropDownList>
    <div id="divOriginLineGroup" runat="server"></div>
    <asp:Literal ID="litOriginLineIntegration" runat="server" />
    <asp:TextBox ID="txtOriginLineIntegration" runat="server" />
    <div id="divOriginLineIntegration" runat="server"></div>
    <asp:Literal ID="litOriginLineIntegrationGroups" runat="server" />
    <asp:DropDownList ID="ddlOriginLineIntegrationGroups" runat="server"></asp:DropDownList>
    <div id="divOriginLineIntegrationGroup" runat="server"></div>
    <asp:Literal ID="litLineFrom" runat="server" />
    <asp:TextBox ID="txtLineFrom" runat="server" />
    <asp:Literal ID="litLineTo" runat="server" />
    <asp:TextBox ID="txtLineTo" runat="server" />
    <asp:Literal ID="litOriginDirection" runat="server" />
    <asp:DropDownList ID="ddlOriginDirection" runat="server"></asp:DropDownList>
    <asp:Literal ID="litIssuer" runat="server" />
    <asp:DropDownList ID="ddlIssuer" runat="server"></asp:DropDownList>
    <asp:Literal ID="litIntegrationType" runat="server" />
    <asp:DropDownList ID="ddlIntegrationType" runat="server"></asp:DropDownList>
    <asp:Literal ID="litIntegrationTypeFare" runat="server" />
    <asp:DropDownList ID="ddlIntegrationTypeFare" runat="server"></asp:DropDownList>
    <asp:Literal ID="litOriginSection" runat="server" />
    <asp:TextBox ID="txtOriginSection" runat="server" />
    <asp:Literal ID="litOriginSectionExit" runat="server" />
    <asp:TextBox ID="txtOriginSectionExit" runat="server" />
    <asp:Literal ID="litApplications" runat="server" />
    <asp:DropDownList ID="ddlApplications" runat="server"></asp:DropDownList>
    <asp:Literal ID="litIntegrationTerm" runat="server" />
    <asp:TextBox ID="txtIntegrationTerm" runat="server" />
    <asp:Literal ID="litTimeGroups" runat="server" />
    <asp:DropDownList ID="ddlTimeGroups" runat="server"></asp:DropDownList>
    <asp:Literal ID="litTime" runat="server" />
    <asp:TextBox ID="txtTime" runat="server" />
    <asp:Literal ID="litValue" runat="server" />
    <asp:TextBox ID="txtValue" runat="server" />
    <asp:Button ID="btnExecute" runat="server" OnClick="btnExecute_Click" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" />
    <asp:GridView ID="grdBatchIntegrations" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdBatchIntegrations_RowDataBound" OnRowCreated="grdBatchIntegrations_RowCreated">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:CheckBox ID="chkAll" runat="server" />
            <asp:DropDownList ID="grd_ddlTimeGroups" runat="server"></asp:DropDownList>
            <asp:DropDownList ID="grd_ddlTypeFare" runat="server"></asp:DropDownList>
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
</asp:Content>
