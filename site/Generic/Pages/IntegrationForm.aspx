<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.IntegrationForm" %>
<%@ Register TagPrefix="uc" TagName="Search" Src="~/Controls/uc_Search.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:DropDownList ID="ddlApplications" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXGL_DestinyLineGroup" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXGL_DestinyLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXGL_IntegrationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXGL_IntegrationStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXGL_IntegrationType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXGL_OperationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXGL_OriginIntegrationGroup" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXGL_OriginLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXLI_DestinyLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXLI_IntegrationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXLI_IntegrationStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXLI_IntegrationType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXLI_OperationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXLI_OriginIntegrationGroup" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGIXLI_OriginLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXGL_DestinyLineGroup" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXGL_DestinyLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXGL_IntegrationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXGL_IntegrationStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXGL_IntegrationType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXGL_OperationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXGL_OriginLineGroup" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXGL_OriginLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXLI_DestinyLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXLI_IntegrationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXLI_IntegrationStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXLI_IntegrationType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXLI_OperationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXLI_OriginLineGroup" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlGLXLI_OriginLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXGL_DestinyLineGroup" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXGL_DestinyLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXGL_IntegrationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXGL_IntegrationStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXGL_IntegrationType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXGL_OperationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXGL_OriginLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXLI_DestinyLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXLI_IntegrationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXLI_IntegrationStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXLI_IntegrationType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXLI_OperationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlINXLI_OriginLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXGL_DestinyLineGroup" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXGL_DestinyLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXGL_IntegrationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXGL_IntegrationStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXGL_IntegrationType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXGL_OperationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXGL_OriginLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXLI_DestinyLineProvider" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXLI_IntegrationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXLI_IntegrationStatus" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXLI_IntegrationType" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXLI_OperationIssuer" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlLIXLI_OriginLineProvider" runat="server"></asp:DropDownList>
    <input type="hidden" id="hidCulture" runat="server" />
    <input type="hidden" id="hidDateOutPut" runat="server" />
    <input type="hidden" id="hidDescDestination" runat="server" />
    <input type="hidden" id="hidEnableSectionIntegration" runat="server" />
    <input type="hidden" id="hidListOriginLineGroup" runat="server" />
    <input type="hidden" id="hidListOriginLineIntegration" runat="server" />
    <input type="hidden" id="hidListOriginLineIntegrationGroup" runat="server" />
    <input type="hidden" id="hidListOriginLineMT" runat="server" />
    <input type="hidden" id="hidMessageInvalidRecords" runat="server" />
    <input type="hidden" id="hidMessageInvalidSection" runat="server" />
    <input type="hidden" id="hidMessageRequiredDate" runat="server" />
    <input type="hidden" id="hidMessageRequiredOrigin" runat="server" />
    <input type="hidden" id="hidMessageRequiredValue" runat="server" />
    <input type="hidden" id="hidMessageSaveMatrixEditingRecord" runat="server" />
    <input type="hidden" id="hidMessageSaveMatrixNoRecordSelected" runat="server" />
    <input type="hidden" id="hidMessageSaveMatrixNoRecords" runat="server" />
    <input type="hidden" id="hidMessageUnsavedRecord" runat="server" />
    <input type="hidden" id="hidTabsHavePermission" runat="server" />
    <input type="hidden" id="hidTemplateddlApplication" runat="server" />
    <input type="hidden" id="hidTemplateddlDirection" runat="server" />
    <input type="hidden" id="hidTemplateddlGroupTI" runat="server" />
    <input type="hidden" id="hidTemplateddlIssuer" runat="server" />
    <input type="hidden" id="hidTemplateddlType" runat="server" />
    <input type="hidden" id="hidTemplateddlTypeFare" runat="server" />
    <uc:Search ID="srcGIXLI_DestinyLine" runat="server" />
    <uc:Search ID="srcGLXLI_DestinyLine" runat="server" />
    <uc:Search ID="srcINXLI_DestinyLine" runat="server" />
    <uc:Search ID="srcLIXGL_OriginLine" runat="server" />
    <uc:Search ID="srcLIXLI_DestinyLine" runat="server" />
    <uc:Search ID="srcLIXLI_OriginLine" runat="server" />
</asp:Content>
