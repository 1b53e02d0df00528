//------------------------------------------------------------------------------
// Designer part of IntegrationForm.aspx.cs: the server controls its code-behind uses, as declared in the page's .aspx.
//------------------------------------------------------------------------------
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class IntegrationForm
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlApplications;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXGL_DestinyLineGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXGL_DestinyLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXGL_IntegrationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXGL_IntegrationStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXGL_IntegrationType;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXGL_OperationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXGL_OriginIntegrationGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXGL_OriginLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXLI_DestinyLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXLI_IntegrationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXLI_IntegrationStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXLI_IntegrationType;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXLI_OperationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXLI_OriginIntegrationGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlGIXLI_OriginLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXGL_DestinyLineGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXGL_DestinyLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXGL_IntegrationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXGL_IntegrationStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXGL_IntegrationType;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXGL_OperationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXGL_OriginLineGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXGL_OriginLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXLI_DestinyLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXLI_IntegrationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXLI_IntegrationStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXLI_IntegrationType;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXLI_OperationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXLI_OriginLineGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlGLXLI_OriginLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXGL_DestinyLineGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXGL_DestinyLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXGL_IntegrationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXGL_IntegrationStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXGL_IntegrationType;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXGL_OperationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXGL_OriginLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXLI_DestinyLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXLI_IntegrationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXLI_IntegrationStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXLI_IntegrationType;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXLI_OperationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlINXLI_OriginLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXGL_DestinyLineGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXGL_DestinyLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXGL_IntegrationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXGL_IntegrationStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXGL_IntegrationType;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXGL_OperationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXGL_OriginLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXLI_DestinyLineProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXLI_IntegrationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXLI_IntegrationStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXLI_IntegrationType;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXLI_OperationIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlLIXLI_OriginLineProvider;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidCulture;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidDateOutPut;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidDescDestination;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidEnableSectionIntegration;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidListOriginLineGroup;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidListOriginLineIntegration;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidListOriginLineIntegrationGroup;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidListOriginLineMT;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidMessageInvalidRecords;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidMessageInvalidSection;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidMessageRequiredDate;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidMessageRequiredOrigin;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidMessageRequiredValue;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidMessageSaveMatrixEditingRecord;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidMessageSaveMatrixNoRecordSelected;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidMessageSaveMatrixNoRecords;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidMessageUnsavedRecord;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidTabsHavePermission;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidTemplateddlApplication;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidTemplateddlDirection;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidTemplateddlGroupTI;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidTemplateddlIssuer;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidTemplateddlType;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidTemplateddlTypeFare;
        protected global::Controls_uc_Search srcGIXLI_DestinyLine;
        protected global::Controls_uc_Search srcGLXLI_DestinyLine;
        protected global::Controls_uc_Search srcINXLI_DestinyLine;
        protected global::Controls_uc_Search srcLIXGL_OriginLine;
        protected global::Controls_uc_Search srcLIXLI_DestinyLine;
        protected global::Controls_uc_Search srcLIXLI_OriginLine;
    }
}
