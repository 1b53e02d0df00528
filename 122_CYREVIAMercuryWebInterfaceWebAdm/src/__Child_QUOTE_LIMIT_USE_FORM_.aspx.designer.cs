namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{

    public partial class QuoteLimitUseForm
    {

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidAAURM_ID;

        protected global::System.Web.UI.WebControls.Literal litApplication;

        protected global::System.Web.UI.WebControls.DropDownList ddlApplications;

        protected global::System.Web.UI.WebControls.Literal litStatus;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.Literal litMonth;

        protected global::System.Web.UI.WebControls.DropDownList ddlStartDate;

        protected global::System.Web.UI.WebControls.DropDownList ddlStartMonths;

        protected global::System.Web.UI.WebControls.Literal litQuotaTypePeriodDaily;

        protected global::System.Web.UI.WebControls.DropDownList ddlQuotaTypePeriodDaily;

        protected global::System.Web.UI.WebControls.Literal Literal1;

        protected global::System.Web.UI.WebControls.DropDownList ddlEndDate;

        protected global::System.Web.UI.WebControls.DropDownList ddlEndMonths;

        protected global::System.Web.UI.WebControls.Literal litQuotaTypePeriodMontlhy;

        protected global::System.Web.UI.WebControls.DropDownList ddlQuotaTypePeriodMontlhy;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnBack;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsGroupLines_Ins;
    }
}
