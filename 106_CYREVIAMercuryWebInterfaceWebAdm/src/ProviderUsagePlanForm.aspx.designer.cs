namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderUsagePlanForm
    {
        protected global::System.Web.UI.WebControls.HiddenField hidPrvUpId;
        protected global::System.Web.UI.WebControls.HiddenField hidPrvId;
        protected global::System.Web.UI.WebControls.Literal litUsagePlan;
        protected global::System.Web.UI.WebControls.DropDownList ddlUsagePlan;
        protected global::System.Web.UI.WebControls.Literal litApplication;
        protected global::System.Web.UI.WebControls.DropDownList ddlApplication;
        protected global::System.Web.UI.WebControls.Literal litUsagePlanBonusMT;
        protected global::System.Web.UI.WebControls.DropDownList ddlUsagePlanBonusMT;
        protected global::System.Web.UI.WebControls.Literal litPayDayOption;
        protected global::System.Web.UI.WebControls.DropDownList ddlPayDayOption;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
