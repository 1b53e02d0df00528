namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class BatchIntegrationForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidRequestGroup;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidSelectedApplication;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidIntegrationMatrixItemJSONList;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidDescMessageAll;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidMessageNoRecords;
        protected global::System.Web.UI.WebControls.DropDownList ddlHiddenApplications;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divInstruct;
        protected global::Controls_uc_Search srcDestinyLine;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDestinyLine;
        protected global::System.Web.UI.WebControls.Literal litDestinyLineGroups;
        protected global::System.Web.UI.WebControls.DropDownList ddlDestinyLineGroups;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDestinyGroupLine;
        protected global::System.Web.UI.WebControls.Literal litDestinyDirection;
        protected global::System.Web.UI.WebControls.DropDownList ddlDestinyDirection;
        protected global::System.Web.UI.WebControls.Literal litDestinySection;
        protected global::System.Web.UI.WebControls.TextBox txtDestinySection;
        protected global::System.Web.UI.WebControls.Literal litDestinySectionExit;
        protected global::System.Web.UI.WebControls.TextBox txtDestinySectionExit;
        protected global::System.Web.UI.WebControls.Literal litTransportProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlTransportProvider;
        protected global::Controls_uc_Search srcOriginLine;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOriginLine;
        protected global::System.Web.UI.WebControls.Literal litOriginLineGroups;
        protected global::System.Web.UI.WebControls.DropDownList ddlOriginLineGroups;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOriginLineGroup;
        protected global::System.Web.UI.WebControls.Literal litOriginLineIntegration;
        protected global::System.Web.UI.WebControls.TextBox txtOriginLineIntegration;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOriginLineIntegration;
        protected global::System.Web.UI.WebControls.Literal litOriginLineIntegrationGroups;
        protected global::System.Web.UI.WebControls.DropDownList ddlOriginLineIntegrationGroups;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOriginLineIntegrationGroup;
        protected global::System.Web.UI.WebControls.Literal litLineFrom;
        protected global::System.Web.UI.WebControls.TextBox txtLineFrom;
        protected global::System.Web.UI.WebControls.Literal litLineTo;
        protected global::System.Web.UI.WebControls.TextBox txtLineTo;
        protected global::System.Web.UI.WebControls.Literal litOriginDirection;
        protected global::System.Web.UI.WebControls.DropDownList ddlOriginDirection;
        protected global::System.Web.UI.WebControls.Literal litIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlIssuer;
        protected global::System.Web.UI.WebControls.Literal litIntegrationType;
        protected global::System.Web.UI.WebControls.DropDownList ddlIntegrationType;
        protected global::System.Web.UI.WebControls.Literal litIntegrationTypeFare;
        protected global::System.Web.UI.WebControls.DropDownList ddlIntegrationTypeFare;
        protected global::System.Web.UI.WebControls.Literal litOriginSection;
        protected global::System.Web.UI.WebControls.TextBox txtOriginSection;
        protected global::System.Web.UI.WebControls.Literal litOriginSectionExit;
        protected global::System.Web.UI.WebControls.TextBox txtOriginSectionExit;
        protected global::System.Web.UI.WebControls.Literal litApplications;
        protected global::System.Web.UI.WebControls.DropDownList ddlApplications;
        protected global::System.Web.UI.WebControls.Literal litIntegrationTerm;
        protected global::System.Web.UI.WebControls.TextBox txtIntegrationTerm;
        protected global::System.Web.UI.WebControls.Literal litTimeGroups;
        protected global::System.Web.UI.WebControls.DropDownList ddlTimeGroups;
        protected global::System.Web.UI.WebControls.Literal litTime;
        protected global::System.Web.UI.WebControls.TextBox txtTime;
        protected global::System.Web.UI.WebControls.Literal litValue;
        protected global::System.Web.UI.WebControls.TextBox txtValue;
        protected global::System.Web.UI.WebControls.Button btnExecute;
        protected global::System.Web.UI.WebControls.Button btnClear;
        protected global::System.Web.UI.WebControls.GridView grdBatchIntegrations;
    }
}
